/*
 * Publishes events of any type through one shared Subject<object>. GetEvent filters that stream by
 * runtime type, so subscribing to a base type or interface also receives derived events. The class
 * also acts as both observer and observable of that subject, forwarding OnNext, OnError,
 * OnCompleted and Subscribe to it.
 */
using System;
using UniRx;

namespace uFrame.Kernel
{
    public class EventAggregator : IEventAggregator
    {
        private readonly Subject<object> eventsSubject = new Subject<object>();

        private bool isDisposed;

        public IObservable<TEvent> GetEvent<TEvent>()
        {
            return eventsSubject.Where(p => p is TEvent).Select(p => ((TEvent)p));
        }

        public void Publish<TEvent>(TEvent evt)
        {
            eventsSubject.OnNext(evt);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls dispose the subject only once.
            if (isDisposed)
            {
                return;
            }

            {
                eventsSubject.Dispose();
            }

            isDisposed = true;
        }

        public void OnCompleted()
        {
            eventsSubject.OnCompleted();
        }

        public void OnError(Exception error)
        {
            eventsSubject.OnError(error);
        }

        public void OnNext(object value)
        {
            eventsSubject.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<object> observer)
        {
            return eventsSubject.Subscribe(observer);
        }
    }
}
