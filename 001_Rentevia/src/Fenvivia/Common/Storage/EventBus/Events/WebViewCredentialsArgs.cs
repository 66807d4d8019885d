/*
 * Read-only payload for an embedded web view sign-in: the Uri to open, two functions the receiver
 * can call with a URI string, and callbacks for finishing with a string or cancelling.
 */
using System;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class WebViewCredentialsArgs : EventArgs
    {
        public WebViewCredentialsArgs(AuthenticatorType storageType, string uri, Func<string, bool> checkUseRedirectUri, Func<string, string> useRedirectUri, Action<string> onRedirectUriFinished, Action cancel)
        {
            StorageType = storageType;
            Uri = uri;
            CheckUseRedirectUri = checkUseRedirectUri;
            UseRedirectUri = useRedirectUri;
            OnRedirectUriFinished = onRedirectUriFinished;
            Cancel = cancel;
        }

        public AuthenticatorType StorageType { get; }
        public string Uri { get; }
        /// <summary>
        /// The two Func members let the receiver query the sender about a URI string: one returns
        /// yes or no, the other maps it to a new string.
        /// </summary>
        public Func<string, bool> CheckUseRedirectUri { get; }
        public Func<string, string> UseRedirectUri { get; }
        public Action<string> OnRedirectUriFinished { get; }
        public Action Cancel { get; }
    }
}
