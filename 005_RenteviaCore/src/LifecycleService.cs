namespace Rentevia.Core
{
    using System;
    using System.Reactive.Subjects;

    public class LifecycleService
    {
        /// <summary>
        /// BehaviorSubject starts at Start and replays the latest event to each new subscriber. A
        /// subscriber that joins late therefore learns the current state at once.
        /// </summary>
        private readonly BehaviorSubject<Event> lifecycle = new BehaviorSubject<Event>(Event.Start);

        public LifecycleService()
        {
        }

        public enum Event
        {
            /// <summary>
            /// Previous state was null or application was exited before
            /// </summary>
            Start = 0,

            /// <summary>
            /// Coming from background
            /// </summary>
            Resume = 1,

            /// <summary>
            /// Going to background
            /// </summary>
            Suspend = 2,

            /// <summary>
            /// Exiting on device
            /// </summary>
            Exit = 3,

            /// <summary>
            /// Showing front view to protect content
            /// </summary>
            Protect = 4,

            /// <summary>
            /// New user was unlocked
            /// </summary>
            NewUserUnlocked = 5,

            /// <summary>
            /// Storage reset failed
            /// </summary>
            ResetFailed = 6
        }

        public IObservable<Event> Lifecycle => this.lifecycle;

        /// <summary>
        /// Subscribers run synchronously on the caller's thread. Repeated events are not filtered,
        /// so reporting the same event twice emits it twice.
        /// </summary>
        public void Report(Event lifecycleEvent)
        {
            this.lifecycle.OnNext(lifecycleEvent);
        }
    }
}
