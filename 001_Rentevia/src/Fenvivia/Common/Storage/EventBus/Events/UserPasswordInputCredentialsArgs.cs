/*
 * Read-only request for a two-value credential entry for a storage type; the receiver returns both
 * strings in one call to OnUserPasswordInputFinished.
 */
using System;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class UserPasswordInputCredentialsArgs : EventArgs
    {
        public UserPasswordInputCredentialsArgs(AuthenticatorType storageType, Action<string, string> onUserPasswordInputFinished)
        {
            StorageType = storageType;
            OnUserPasswordInputFinished = onUserPasswordInputFinished;
        }

        public AuthenticatorType StorageType { get; }
        public Action<string, string> OnUserPasswordInputFinished { get; }
    }
}
