/*
 * Read-only request for credential input for a storage type; unlike
 * UserPasswordInputCredentialsArgs, its callback passes back three strings rather than two.
 */
using System;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class ServerUserPasswordInputCredentialsArgs : EventArgs
    {
        public ServerUserPasswordInputCredentialsArgs(AuthenticatorType storageType, Action<string, string, string> onServerUserPasswordInputFinished)
        {
            StorageType = storageType;
            OnServerUserPasswordInputFinished = onServerUserPasswordInputFinished;
        }

        public AuthenticatorType StorageType { get; }
        public Action<string, string, string> OnServerUserPasswordInputFinished { get; }
    }
}
