/*
 * Carries one authentication outcome for a MobileLocation: the location, an AuthEventType, and an
 * exception for failures. The type-only constructor leaves Error null. The exception constructor
 * fixes Type to FailedWithError, so an error is always paired with that type. All fields are
 * readonly, so an instance never changes after construction.
 */
namespace Rentevia.Core.Location.EventBus.Events
{
    using System;
    using System.Diagnostics;
    using Location.Enumeration;

    public class AuthChangedEventArgs : EventArgs
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly MobileLocation mobileLocation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Exception error;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AuthEventType type;

        public AuthChangedEventArgs(MobileLocation mobileLocation, AuthEventType type)
        {
            this.mobileLocation = mobileLocation;
            this.type = type;
        }

        public AuthChangedEventArgs(MobileLocation mobileLocation, Exception error)
        {
            this.mobileLocation = mobileLocation;
            this.type = AuthEventType.FailedWithError;
            this.error = error;
        }

        public MobileLocation MobileLocation => this.mobileLocation;

        public Exception Error => this.error;

        public AuthEventType Type => this.type;
    }
}
