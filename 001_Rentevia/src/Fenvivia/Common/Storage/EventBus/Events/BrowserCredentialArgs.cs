/*
 * Read-only payload for a browser sign-in prompt. It holds the target Uri and Port, plus two
 * callbacks: the receiver calls one with a string when the redirect finishes and the other, with
 * no argument, on cancel.
 */
using System;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class BrowserCredentialArgs : EventArgs
    {
        public BrowserCredentialArgs(AuthenticatorType storageType, string uri, int port, Action<string> onRedirectUriFinished, Action onCancel)
        {
            StorageType = storageType;
            Uri = uri;
            Port = port;
            OnRedirectUriFinished = onRedirectUriFinished;
            OnCancel = onCancel;
        }

        public AuthenticatorType StorageType { get; }
        public string Uri { get; }
        public int Port { get; }
        public Action<string> OnRedirectUriFinished { get; }
        public Action OnCancel { get; }
    }
}
