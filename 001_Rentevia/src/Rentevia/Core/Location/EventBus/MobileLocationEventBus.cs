/*
 * Relays AuthChangedEventArgs to the handlers of a shared, lazily created bus instance.
 */
using System;
using Rentevia.Core.Location.EventBus.Events;

namespace Rentevia.Core.Location.EventBus
{
    public class MobileLocationEventBus
    {
        private static MobileLocationEventBus _instance;


        public MobileLocationEventBus()
        {
        }


        /// <summary>
        /// The instance is created on first access, but the public constructor still allows
        /// separate buses, each with its own handlers.
        /// </summary>
        public static MobileLocationEventBus Instance => _instance ?? (_instance = new MobileLocationEventBus());
        public event EventHandler<AuthChangedEventArgs> AuthChanged;

        public void OnAuthChanged(AuthChangedEventArgs authChangedEventArgs)
        {
            AuthChanged?.Invoke(this, authChangedEventArgs);
        }
    }
}
