// Replacement for uFrame's container and kernel: [Inject] by type and by name, the kernel boot
// (loaders Load, then services Setup, then controllers, then KernelLoaded on components and
// scenes), scenes and scene loaders driven by LoadSceneCommand / UnloadSceneCommand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using uFrame.IOC;
using uFrame.MVVM;

namespace uFrame.IOC
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
        public string Name { get; private set; }
        public InjectAttribute(string name = null) { Name = name; }
    }

    public interface IUFrameContainer
    {
        void RegisterInstance(Type type, object instance, string name = null);
        object Resolve(Type type, string name = null);
        IEnumerable<T> ResolveAll<T>();
        void Inject(object obj);
        object CreateInstance(Type type);
    }

    public class UFrameContainer : IUFrameContainer
    {
        readonly List<KeyValuePair<Tuple<Type, string>, object>> instances = new List<KeyValuePair<Tuple<Type, string>, object>>();

        public void RegisterInstance(Type type, object instance, string name = null)
        {
            instances.Add(new KeyValuePair<Tuple<Type, string>, object>(Tuple.Create(type, name), instance));
        }

        /// <summary>The latest registration of exactly that type and name; for an unnamed request, also
        /// the latest instance assignable to the type.</summary>
        public object Resolve(Type type, string name = null)
        {
            var match = instances.LastOrDefault(p => p.Key.Item1 == type && p.Key.Item2 == name);
            if (match.Value == null && name == null)
                match = instances.LastOrDefault(p => type.IsInstanceOfType(p.Value));
            return match.Value;
        }

        public IEnumerable<T> ResolveAll<T>()
        {
            return instances.Select(p => p.Value).OfType<T>().Distinct();
        }

        public void Inject(object obj)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = obj.GetType(); type != null; type = type.BaseType)
            {
                foreach (var f in type.GetFields(flags))
                {
                    var inject = f.GetCustomAttribute<InjectAttribute>();
                    var value = inject == null ? null : Resolve(f.FieldType, inject.Name);
                    if (value != null) f.SetValue(obj, value);
                }
                foreach (var p in type.GetProperties(flags))
                {
                    var inject = p.GetCustomAttribute<InjectAttribute>();
                    var value = inject == null || !p.CanWrite ? null : Resolve(p.PropertyType, inject.Name);
                    if (value != null) p.SetValue(obj, value);
                }
            }
        }

        public object CreateInstance(Type type)
        {
            var instance = Activator.CreateInstance(type);
            Inject(instance);
            return instance;
        }
    }

    public static class ContainerExtensions
    {
        public static void RegisterInstance<T>(this IUFrameContainer container, T instance, string name = null)
        {
            container.RegisterInstance(typeof(T), instance, name);
        }

        public static T Resolve<T>(this IUFrameContainer container, string name = null)
        {
            return (T)container.Resolve(typeof(T), name);
        }
    }
}

namespace uFrame.Kernel
{
    public interface IEventAggregator
    {
        IObservable<TEvent> GetEvent<TEvent>();
        void Publish<TEvent>(TEvent evt);
    }

    public class LoadSceneCommand
    {
        public string SceneName { get; set; }
    }

    public class UnloadSceneCommand
    {
        public string SceneName { get; set; }
    }

    /// <summary>Boots the game's systems and loads and unloads scenes through their loaders.</summary>
    public class uFrameKernel : MonoBehaviour
    {
        public static uFrameKernel Instance { get; private set; }
        public static IUFrameContainer Container { get; private set; }
        public static IEventAggregator EventAggregator { get; private set; }
        public static bool IsKernelLoaded { get; private set; }

        readonly List<Scene> scenes = new List<Scene>();

        void Awake()
        {
            Instance = this;
            IsKernelLoaded = false;
            Container = new UFrameContainer();
            EventAggregator = new EventAggregator();
            Container.RegisterInstance(typeof(IEventAggregator), EventAggregator);
            Container.RegisterInstance(typeof(IUFrameContainer), Container);
        }

        IEnumerator Start()
        {
            var services = GetComponentsInChildren<SystemServiceMonoBehavior>(true);
            foreach (var service in services) Container.RegisterInstance(service.GetType(), service);
            foreach (var loader in GetComponentsInChildren<SystemLoader>(true)) loader.Load();
            var controllers = Container.ResolveAll<Controller>().ToList();
            foreach (var service in services) Container.Inject(service);
            foreach (var controller in controllers) Container.Inject(controller);
            foreach (var service in services) service.Setup();
            foreach (var controller in controllers) controller.Setup();
            foreach (var viewModel in Container.ResolveAll<ViewModel>().ToList())
            {
                var controller = Controller.For(viewModel.GetType());
                if (controller != null) controller.Initialize(viewModel);
            }
            EventAggregator.GetEvent<LoadSceneCommand>().Subscribe(c => SceneManager.LoadScene(c.SceneName, LoadSceneMode.Additive));
            EventAggregator.GetEvent<UnloadSceneCommand>().Subscribe(c => StartCoroutine(Unload(c.SceneName)));
            IsKernelLoaded = true;
            yield break;
        }

        ISceneLoader LoaderFor(Scene scene)
        {
            return GetComponentsInChildren<ISceneLoader>(true).FirstOrDefault(l => l.SceneType == scene.GetType());
        }

        internal void SceneLoaded(Scene scene)
        {
            scenes.Add(scene);
            var loader = LoaderFor(scene);
            if (loader != null) StartCoroutine(loader.Load(scene, (progress, message) => { }));
        }

        IEnumerator Unload(string sceneName)
        {
            var scene = scenes.FirstOrDefault(s => s.Name == sceneName);
            if (scene == null) yield break;
            scenes.Remove(scene);
            var loader = LoaderFor(scene);
            if (loader != null) yield return loader.Unload(scene, (progress, message) => { });
            SceneManager.UnloadScene(sceneName);
        }
    }

    /// <summary>A behaviour that waits for the kernel, is injected, and then gets KernelLoaded.</summary>
    public class uFrameComponent : MonoBehaviour
    {
        internal readonly List<IDisposable> disposables = new List<IDisposable>();

        public IEventAggregator EventAggregator { get { return uFrameKernel.EventAggregator; } }

        protected virtual IEnumerator Start()
        {
            while (!uFrameKernel.IsKernelLoaded) yield return null;
            uFrameKernel.Container.Inject(this);
            KernelLoaded();
        }

        public virtual void KernelLoaded() { }

        public void Publish(object eventMessage)
        {
            EventAggregator.Publish(eventMessage);
        }

        public IObservable<TEvent> OnEvent<TEvent>()
        {
            return EventAggregator.GetEvent<TEvent>();
        }

        protected virtual void OnDestroy()
        {
            foreach (var d in disposables) d.Dispose();
            disposables.Clear();
        }
    }

    public class SystemServiceMonoBehavior : uFrameComponent
    {
        public virtual void Setup() { }
    }

    public class SystemLoader : MonoBehaviour
    {
        public IUFrameContainer Container { get { return uFrameKernel.Container; } }
        public IEventAggregator EventAggregator { get { return uFrameKernel.EventAggregator; } }

        public virtual void Load() { }

        public TViewModel CreateViewModel<TViewModel>(string identifier) where TViewModel : ViewModel
        {
            var viewModel = (TViewModel)Activator.CreateInstance(typeof(TViewModel), EventAggregator);
            viewModel.Identifier = identifier;
            return viewModel;
        }
    }

    public class Scene : uFrameComponent
    {
        public object _SettingsObject;
        public string Name { get { return gameObject.scene.name; } }
        public virtual string DefaultKernelScene { get { return null; } }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            uFrameKernel.Instance.SceneLoaded(this);
        }
    }

    public interface ISceneLoader
    {
        Type SceneType { get; }
        IEnumerator Load(object scene, Action<float, string> progressDelegate);
        IEnumerator Unload(object scene, Action<float, string> progressDelegate);
    }

    public abstract class SceneLoader<T> : MonoBehaviour, ISceneLoader where T : Scene
    {
        public Type SceneType { get { return typeof(T); } }
        public IEnumerator Load(object scene, Action<float, string> progressDelegate) { return LoadScene((T)scene, progressDelegate); }
        public IEnumerator Unload(object scene, Action<float, string> progressDelegate) { return UnloadScene((T)scene, progressDelegate); }
        protected abstract IEnumerator LoadScene(T scene, Action<float, string> progressDelegate);
        protected abstract IEnumerator UnloadScene(T scene, Action<float, string> progressDelegate);
    }
}
