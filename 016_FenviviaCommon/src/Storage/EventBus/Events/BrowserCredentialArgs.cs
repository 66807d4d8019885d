/*
 * Immutable event data pairing an authenticator type, a URI and a port with two callbacks, one
 * taking a string and one taking nothing, for the event's handler to invoke.
 */
using Fenvivia.Common.Storage.Declaration;
using System;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class BrowserCredentialArgs : EventArgs
    {
        /// <summary>
        /// No argument is checked, so null callbacks are stored as given.
        /// </summary>
        public BrowserCredentialArgs(AuthenticatorType storageType, String uri, int port, Action<String> onRedirectUriFinished, Action onCancel)
        {
            StorageType = storageType;
            Uri = uri;
            Port = port;
            OnRedirectUriFinished = onRedirectUriFinished;
            OnCancel = onCancel;
        }

        public AuthenticatorType StorageType { get; }
        public String Uri { get; }
        public int Port { get; }
        public Action<String> OnRedirectUriFinished { get; }
        public Action OnCancel { get; }
    }
}
