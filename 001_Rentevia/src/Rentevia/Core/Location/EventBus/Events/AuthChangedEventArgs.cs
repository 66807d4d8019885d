/*
 * Carries one authentication outcome for a MobileLocation, either as an event type or as a failure
 * that holds its exception.
 */
using System;
using Rentevia.Core.Location.Enumeration;

namespace Rentevia.Core.Location.EventBus.Events
{
    public class AuthChangedEventArgs : EventArgs
    {
        private readonly MobileLocation _mobileLocation;
        private readonly Exception _exception;
        private readonly AuthEventType _type;


        public AuthChangedEventArgs(MobileLocation mobileLocation, AuthEventType type)
        {
            _mobileLocation = mobileLocation;
            _type = type;
        }

        /// <summary>
        /// This constructor always sets the type to FailedWithError. The other constructor leaves
        /// Error null.
        /// </summary>
        public AuthChangedEventArgs(MobileLocation mobileLocation, Exception error)
        {
            _mobileLocation = mobileLocation;
            _type = AuthEventType.FailedWithError;
            _exception = error;
        }

        public MobileLocation MobileLocation => _mobileLocation;

        public Exception Error => _exception;

        public AuthEventType Type => _type;
    }
}
