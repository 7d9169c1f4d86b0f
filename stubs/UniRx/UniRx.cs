// Replacement for UniRx: the operators the game calls, handed on to System.Reactive (referenced
// under the alias rx so that only these names are seen by the game), with timers and coroutines
// running on the engine's frame loop and simulated time.
extern alias rx;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Rx = rx::System.Reactive.Linq.Observable;
using RxSubscribe = rx::System.ObservableExtensions;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public sealed class Subject<T> : IObservable<T>, IObserver<T>, IDisposable
    {
        readonly rx::System.Reactive.Subjects.Subject<T> inner = new rx::System.Reactive.Subjects.Subject<T>();
        public void OnNext(T value) { inner.OnNext(value); }
        public void OnError(Exception error) { inner.OnError(error); }
        public void OnCompleted() { inner.OnCompleted(); }
        public IDisposable Subscribe(IObserver<T> observer) { return inner.Subscribe(observer); }
        public void Dispose() { inner.Dispose(); }
    }

    public sealed class CompositeDisposable : IDisposable
    {
        readonly rx::System.Reactive.Disposables.CompositeDisposable inner = new rx::System.Reactive.Disposables.CompositeDisposable();
        public void Add(IDisposable item) { inner.Add(item); }
        public void Clear() { inner.Clear(); }
        public void Dispose() { inner.Dispose(); }
    }

    public static class Disposable
    {
        public static IDisposable Create(Action dispose) { return rx::System.Reactive.Disposables.Disposable.Create(dispose); }
    }

    public static class Observable
    {
        /// <summary>Simulated time: advanced by the engine at the end of every frame.</summary>
        static readonly rx::System.Reactive.Concurrency.HistoricalScheduler clock = CreateClock();

        static rx::System.Reactive.Concurrency.HistoricalScheduler CreateClock()
        {
            var scheduler = new rx::System.Reactive.Concurrency.HistoricalScheduler();
            // The clock moves only when a frame ends, by Engine.FrameTime each time, rather than
            // with a wall clock. So Timer(0.05 s), created at time 0, fires during the FrameEnd of
            // the third frame, after that frame's Update and coroutines.
            Engine.FrameEnd += dt => scheduler.AdvanceBy(TimeSpan.FromSeconds(dt));
            return scheduler;
        }

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Rx.Timer(dueTime, clock);
        }

        /// <summary>Runs the coroutine on the frame loop when subscribed; emits once when it ends.
        /// Disposing the subscription stops the coroutine.</summary>
        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return Rx.Create<Unit>(observer =>
            {
                var running = Engine.StartCoroutine(Run(coroutine(), observer));
                return Disposable.Create(() => Engine.StopCoroutine(running));
            });
        }

        static IEnumerator Run(IEnumerator body, IObserver<Unit> observer)
        {
            yield return body;
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source) { return RxSubscribe.Subscribe(source); }
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) { return RxSubscribe.Subscribe(source, onNext); }
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) { return Rx.Where(source, predicate); }
        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) { return Rx.Select(source, selector); }
        public static IObservable<T> Take<T>(this IObservable<T> source, int count) { return Rx.Take(source, count); }
        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) { return Rx.DistinctUntilChanged(source); }

        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        public static IObservable<bool> AsValueChangedObservable(this Toggle toggle)
        {
            return Rx.Create<bool>(observer =>
            {
                UnityEngine.Events.UnityAction<bool> handler = observer.OnNext;
                toggle.onValueChanged.AddListener(handler);
                return Disposable.Create(() => toggle.onValueChanged.RemoveListener(handler));
            });
        }
    }
}
