/*
 * Feeds core-state values from the IObserver methods into a subject seeded with Idle and exposes
 * them as a connectable stream that replays the latest value. Subscribers to CoreState receive
 * nothing until Connect is called on it. Lifecycle events posted through Report go to a second
 * subject seeded with Start, so each new subscriber gets the latest event at once.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Rentevia.Core.States.Core;

namespace Rentevia.Core
{
    public class LifecycleService : IDisposable, IObserver<RenteviaCoreState>
    {
        private readonly IObserver<RenteviaCoreState> coreState = new BehaviorSubject<RenteviaCoreState>(new RenteviaCoreState(RenteviaCoreState.CoreState.Idle));
        private readonly IConnectableObservable<RenteviaCoreState> coreStateObservable;
        public readonly CompositeDisposable Disposable = new CompositeDisposable();
        private readonly BehaviorSubject<Event> lifecycle = new BehaviorSubject<Event>(Event.Start);

        public LifecycleService()
        {
            // The cast is needed because the field is typed as IObserver. When connected,
            // Replay(1) subscribes to the subject and receives its current value (Idle if nothing
            // was pushed yet), then replays the last value to late subscribers.
            coreStateObservable = ((BehaviorSubject<RenteviaCoreState>) coreState).Replay(1);
            // Disposing the service disposes the core-state subject through this composite.
            Disposable.Add((BehaviorSubject<RenteviaCoreState>) coreState);
        }

        public IObservable<Event> Lifecycle => lifecycle;

        public void Report(Event lifecycleEvent)
        {
            lifecycle.OnNext(lifecycleEvent);
        }

        public IConnectableObservable<RenteviaCoreState> CoreState => coreStateObservable;

        /// <summary>
        /// After OnError or OnCompleted the subject ignores further values.
        /// </summary>
        public void OnNext(RenteviaCoreState value)
        {
            coreState.OnNext(value);
        }

        public void OnError(Exception error)
        {
            coreState.OnError(error);
        }

        public void OnCompleted()
        {
            coreState.OnCompleted();
        }

        public void Dispose()
        {
            Disposable.Dispose();
        }

        public enum Event
        {
            Start,
            Resume,
            Suspend,
            Exit,
            Protect,
            NewUserUnlocked,
            ResetFailed
        }
    }
}
