/*
 * Immutable event data with an authenticator type and a callback taking three strings, letting a
 * handler return all its collected input in one call.
 */
using Fenvivia.Common.Storage.Declaration;
using System;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class ServerUserPasswordInputCredentialsArgs : EventArgs
    {
        /// <summary>
        /// The delegate's three string parameters are unnamed, so the raiser and the handler must
        /// agree on their order.
        /// </summary>
        public ServerUserPasswordInputCredentialsArgs(AuthenticatorType storageType, Action<String, String, String> onServerUserPasswordInputFinished)
        {
            StorageType = storageType;
            OnServerUserPasswordInputFinished = onServerUserPasswordInputFinished;
        }

        public AuthenticatorType StorageType { get; }
        public Action<String, String, String> OnServerUserPasswordInputFinished { get; }
    }
}
