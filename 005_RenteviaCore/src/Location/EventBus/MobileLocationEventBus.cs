/*
 * Relays authentication changes across the process. MobileLocation instances publish through
 * OnAuthChanged on the shared Instance, and any code can subscribe to AuthChanged. Subscribing and
 * unsubscribing use a lock-free compare-and-swap loop on the handler field. Publishing calls every
 * current handler at once, with the bus as sender.
 */
namespace Rentevia.Core.Location.EventBus
{
    using System;
    using System.Diagnostics;
    using Events;

    public class MobileLocationEventBus
    {
        private static MobileLocationEventBus instance;

        public MobileLocationEventBus()
        {
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static MobileLocationEventBus Instance => instance ?? (instance = new MobileLocationEventBus());

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<AuthChangedEventArgs> authChanged;

        public event EventHandler<AuthChangedEventArgs> AuthChanged
        {
            // Combine builds a new delegate, and CompareExchange installs it only if the field
            // still holds the value just read. If another thread changed it in between, the loop
            // retries with the newer value, so no concurrent subscription is lost.
            add
            {
                EventHandler<AuthChangedEventArgs> orig, comp;
                comp = this.authChanged;
                do
                {
                    orig = comp;
                    EventHandler<AuthChangedEventArgs> newev = (EventHandler<AuthChangedEventArgs>)Delegate.Combine(orig, value);
                    comp = System.Threading.Interlocked.CompareExchange(ref this.authChanged, newev, orig);
                }
                while (comp != orig);
            }

            // Same retry loop as add; Delegate.Remove returns the list unchanged when the handler
            // is not subscribed.
            remove
            {
                EventHandler<AuthChangedEventArgs> orig, comp;
                comp = this.authChanged;
                do
                {
                    orig = comp;
                    EventHandler<AuthChangedEventArgs> newev = (EventHandler<AuthChangedEventArgs>)Delegate.Remove(orig, value);
                    comp = System.Threading.Interlocked.CompareExchange(ref this.authChanged, newev, orig);
                }
                while (comp != orig);
            }
        }

        public void OnAuthChanged(AuthChangedEventArgs authChangedEventArgs)
        {
            // The null-conditional reads the field once, so a concurrent unsubscribe cannot cause
            // a NullReferenceException. Handlers run synchronously on the caller's thread.
            this.authChanged?.Invoke(this, authChangedEventArgs);
        }
    }
}
