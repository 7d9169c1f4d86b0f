// Replacement for uFrame's MVVM runtime: view models with observable properties (P<T>), command
// signals, collections, controllers and their managers, views with their bindings, and the two
// registration call forms the system loaders use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM.Services;

namespace uFrame.MVVM
{
    public interface ISerializerStream
    {
        bool DeepSerialize { get; }
        int DeserializeInt(string name);
        bool DeserializeBool(string name);
        float DeserializeFloat(string name);
        Vector2 DeserializeVector2(string name);
        T DeserializeObject<T>(string name);
        IEnumerable<T> DeserializeObjectArray<T>(string name);
        void SerializeInt(string name, int value);
        void SerializeBool(string name, bool value);
        void SerializeFloat(string name, float value);
        void SerializeVector2(string name, Vector2 value);
        void SerializeObject(string name, object value);
        void SerializeArray<T>(string name, IEnumerable<T> items);
    }

    public class ViewModelCommandInfo
    {
        public Type ParameterType { get; set; }
        public ViewModelCommandInfo(string name, object signal) { }
    }

    public class ViewModelPropertyInfo
    {
        public ViewModelPropertyInfo(object property, bool isViewModel, bool isCollection, bool isEnum, bool isComputed) { }
    }

    public class ViewModel
    {
        internal readonly List<IDisposable> disposables = new List<IDisposable>();

        public ViewModel(IEventAggregator aggregator)
        {
            Aggregator = aggregator;
            Bind();
        }

        public IEventAggregator Aggregator { get; set; }
        public string Identifier { get; set; }

        public virtual void Bind() { }
        public virtual void Read(ISerializerStream stream) { }
        public virtual void Write(ISerializerStream stream) { }
        protected virtual void FillCommands(List<ViewModelCommandInfo> list) { }
        protected virtual void FillProperties(List<ViewModelPropertyInfo> list) { }
    }

    public interface IObservableProperty
    {
        IDisposable SubscribeChanged(Action onChanged);
    }

    /// <summary>An observable property: every assignment tells the subscribers (subscribing does
    /// not replay the current value).</summary>
    public class P<T> : IObservable<T>, IObservableProperty
    {
        readonly Subject<T> changed = new Subject<T>();
        T value;

        public P() { }
        public P(ViewModel owner, string propertyName) { }

        public T Value
        {
            get { return value; }
            set { this.value = value; changed.OnNext(value); }
        }

        public void OnNext(T newValue) { Value = newValue; }
        public IDisposable Subscribe(IObserver<T> observer) { return changed.Subscribe(observer); }
        public IDisposable SubscribeChanged(Action onChanged) { return this.Subscribe(_ => onChanged()); }

        /// <summary>Sets the value from compute now and again whenever a dependent property changes.</summary>
        public IDisposable ToComputed(Func<T> compute, params IObservableProperty[] dependents)
        {
            Value = compute();
            var subscriptions = new CompositeDisposable();
            foreach (var dependent in dependents) subscriptions.Add(dependent.SubscribeChanged(() => Value = compute()));
            return subscriptions;
        }
    }

    public class ViewModelCommand
    {
        public ViewModel Sender { get; set; }
    }

    /// <summary>A command of a view model: its subscribers are told first, then the controller's
    /// handler (Action) runs. A command without a sender gets the owning view model.</summary>
    public class Signal<T> : IObservable<T> where T : ViewModelCommand, new()
    {
        readonly ViewModel owner;
        readonly Subject<T> subject = new Subject<T>();

        public Signal(ViewModel owner) { this.owner = owner; }

        public Action<T> Action { get; set; }

        public void OnNext(T command)
        {
            if (command.Sender == null) command.Sender = owner;
            subject.OnNext(command);
            if (Action != null) Action(command);
        }

        public void Publish() { OnNext(new T()); }
        public IDisposable Subscribe(IObserver<T> observer) { return subject.Subscribe(observer); }
    }

    public class ModelCollection<T> : ObservableCollection<T>
    {
        public ModelCollection(ViewModel owner, string propertyName) { }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items) Add(item);
        }
    }

    public interface IViewModelManager : IEnumerable<ViewModel>
    {
        void Add(ViewModel viewModel);
        void Remove(ViewModel viewModel);
    }

    public class ViewModelManager<T> : IViewModelManager where T : ViewModel
    {
        readonly List<ViewModel> viewModels = new List<ViewModel>();
        public void Add(ViewModel viewModel) { viewModels.Add(viewModel); }
        public void Remove(ViewModel viewModel) { viewModels.Remove(viewModel); }
        public IEnumerator<ViewModel> GetEnumerator() { return viewModels.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public abstract class Controller
    {
        [Inject] public IEventAggregator EventAggregator { get; set; }
        [Inject] public IUFrameContainer Container { get; set; }

        public virtual void Setup() { }
        public virtual void Initialize(ViewModel viewModel) { }
        public abstract ViewModel CreateEmpty();
        public virtual void DisposingViewModel(ViewModel viewModel) { }

        public ViewModel Create(string identifier)
        {
            var viewModel = CreateEmpty();
            viewModel.Identifier = identifier;
            Initialize(viewModel);
            return viewModel;
        }

        public void Publish(object eventMessage) { EventAggregator.Publish(eventMessage); }
        public IObservable<TEvent> OnEvent<TEvent>() { return EventAggregator.GetEvent<TEvent>(); }

        Type viewModelType;

        /// <summary>The registered controller whose view models are of exactly this type.</summary>
        public static Controller For(Type viewModelType)
        {
            return uFrameKernel.Container.ResolveAll<Controller>().FirstOrDefault(c =>
                (c.viewModelType ?? (c.viewModelType = c.CreateEmpty().GetType())) == viewModelType);
        }
    }

    /// <summary>The registration calls of the system loaders, in both forms they use.</summary>
    public static class RegistrationExtensions
    {
        public static void RegisterViewModelManager<T>(this IUFrameContainer container, IViewModelManager manager)
        {
            container.RegisterInstance(typeof(IViewModelManager), manager, typeof(T).Name.Replace("ViewModel", ""));
        }

        public static void RegisterController<T>(this IUFrameContainer container, T controller) where T : Controller
        {
            container.RegisterInstance(typeof(T), controller);
        }

        public static void RegisterViewModel<T>(this IUFrameContainer container, T viewModel, string identifier) where T : ViewModel
        {
            viewModel.Identifier = identifier;
            container.RegisterInstance(typeof(T), viewModel, identifier);
            container.RegisterInstance(typeof(ViewModel), viewModel, identifier);
        }

        public static void RegisterViewModelManager<T>(this SystemLoader loader, IUFrameContainer container, IViewModelManager manager) { container.RegisterViewModelManager<T>(manager); }
        public static void RegisterController<T>(this SystemLoader loader, IUFrameContainer container, T controller) where T : Controller { container.RegisterController(controller); }
        public static void RegisterViewModel<T>(this SystemLoader loader, IUFrameContainer container, T viewModel, string identifier) where T : ViewModel { container.RegisterViewModel(viewModel, identifier); }
    }

    public static class DisposableExtensions
    {
        public static IDisposable DisposeWith(this IDisposable disposable, ViewModel viewModel) { viewModel.disposables.Add(disposable); return disposable; }
        public static IDisposable DisposeWith(this IDisposable disposable, uFrameComponent component) { component.disposables.Add(disposable); return disposable; }

        public static IDisposable DisposeWith(this IDisposable disposable, GameObject gameObject)
        {
            var owner = gameObject.GetComponent<uFrameComponent>();
            return owner == null ? disposable : disposable.DisposeWith(owner);
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class UFGroup : Attribute { public UFGroup(string name) { } }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class UFToggleGroup : Attribute { public UFToggleGroup(string name) { } }

    /// <summary>A view: once the kernel is loaded it takes its view model (the one given to it, the
    /// one registered under its identifier, or a new one from the controller initialized from the
    /// inspector fields), binds, and binds the view components on its object.</summary>
    public class ViewBase : uFrameComponent
    {
        public ViewModel ViewModelObject { get; set; }
        public virtual string DefaultIdentifier { get { return null; } }
        public virtual Type ViewModelType { get { return typeof(ViewModel); } }
        bool bound;

        protected virtual void InitializeViewModel(ViewModel model) { }
        internal void InitializeData(ViewModel model) { InitializeViewModel(model); }
        public virtual void Bind() { }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            if (bound) return;
            bound = true;
            ViewService.FetchViewModel(this);
            Bind();
            foreach (var component in GetComponents<ViewComponent>()) component.Bind(this);
        }

        public ViewBase InstantiateView(ViewModel viewModel)
        {
            var view = Instantiate(ViewService.PrefabFor(viewModel)).GetComponent<ViewBase>();
            view.ViewModelObject = viewModel;
            return view;
        }
    }

    public class ViewComponent : MonoBehaviour
    {
        public ViewBase View { get; set; }
        public virtual void Bind(ViewBase view) { View = view; }
    }
}

namespace uFrame.MVVM.Services
{
    public static class ViewService
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Makes a template the view for the view models named after it (CategoryView for
        /// CategoryViewModel), as a prefab would be.</summary>
        public static void RegisterPrefab(GameObject template)
        {
            prefabs[template.name] = Engine.Asset(template);
        }

        internal static GameObject PrefabFor(ViewModel viewModel)
        {
            return prefabs[viewModel.GetType().Name.Replace("ViewModel", "View")];
        }

        public static ViewModel FetchViewModel(ViewBase view)
        {
            if (view.ViewModelObject != null) return view.ViewModelObject;
            var id = view.DefaultIdentifier;
            var viewModel = id == null ? null : uFrameKernel.Container.Resolve<ViewModel>(id);
            if (viewModel == null)
            {
                var controller = Controller.For(view.ViewModelType);
                viewModel = controller == null
                    ? (ViewModel)Activator.CreateInstance(view.ViewModelType, uFrameKernel.EventAggregator)
                    : controller.Create(id ?? Guid.NewGuid().ToString());
            }
            view.ViewModelObject = viewModel;
            view.InitializeData(viewModel);
            return viewModel;
        }
    }
}

namespace uFrame.MVVM.Bindings
{
    public static class ViewBindings
    {
        public static IDisposable BindProperty<T>(this ViewBase view, P<T> property, Action<T> changed, bool invokeNow = false)
        {
            if (invokeNow) changed(property.Value);
            return property.Subscribe(changed).DisposeWith(view);
        }

        public static IDisposable BindButtonToHandler(this ViewBase view, Button button, Action handler)
        {
            UnityEngine.Events.UnityAction action = () => handler();
            button.onClick.AddListener(action);
            return Disposable.Create(() => button.onClick.RemoveListener(action)).DisposeWith(view);
        }

        public static IDisposable BindButtonToCommand<T>(this ViewBase view, Button button, Signal<T> command) where T : ViewModelCommand, new()
        {
            return view.BindButtonToHandler(button, command.Publish);
        }

        /// <summary>Keeps one child view per item of the collection. View-first: the views already
        /// under the parent put their view models into the collection.</summary>
        public static void BindToViewCollection<T>(ViewBase view, ModelCollection<T> collection, Func<ViewModel, ViewBase> createView,
            Action<ViewBase> added, Action<ViewBase> removed, Transform parent, bool viewFirst) where T : ViewModel
        {
            parent = parent ?? view.transform;
            var views = new Dictionary<ViewModel, ViewBase>();
            Action<T> add = item =>
            {
                var child = createView(item);
                if (child == null) return;
                child.transform.SetParent(parent, false);
                views[item] = child;
                added(child);
            };
            if (viewFirst)
            {
                foreach (Transform t in parent)
                {
                    var child = t.GetComponent<ViewBase>();
                    if (child == null || !typeof(T).IsAssignableFrom(child.ViewModelType)) continue;
                    var item = (T)ViewService.FetchViewModel(child);
                    views[item] = child;
                    collection.Add(item);
                }
            }
            else
            {
                foreach (var item in collection) add(item);
            }
            NotifyCollectionChangedEventHandler handler = (sender, e) =>
            {
                foreach (var item in views.Keys.Where(k => !collection.Contains(k)).ToList())
                {
                    removed(views[item]);
                    UnityEngine.Object.Destroy(views[item].gameObject);
                    views.Remove(item);
                }
                foreach (var item in collection.Where(i => !views.ContainsKey(i)).ToList()) add(item);
            };
            collection.CollectionChanged += handler;
            Disposable.Create(() => collection.CollectionChanged -= handler).DisposeWith(view);
        }
    }
}
