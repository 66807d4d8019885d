/*
 * Immutable event data with an authenticator type and a callback taking two strings, which a
 * handler calls once both values are gathered.
 */
using Fenvivia.Common.Storage.Declaration;
using System;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class UserPasswordInputCredentialsArgs : EventArgs
    {
        /// <summary>
        /// Arguments are stored unchecked, so null values pass through.
        /// </summary>
        public UserPasswordInputCredentialsArgs(AuthenticatorType storageType, Action<String, String> onUserPasswordInputFinished)
        {
            StorageType = storageType;
            OnUserPasswordInputFinished = onUserPasswordInputFinished;
        }

        public AuthenticatorType StorageType { get; }
        public Action<String, String> OnUserPasswordInputFinished { get; }
    }
}
