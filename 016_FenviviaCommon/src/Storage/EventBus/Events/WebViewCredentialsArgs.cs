/*
 * Immutable event data giving a handler a URI plus four delegates: a string predicate, a
 * string-to-string transform, a completion callback taking a string, and a parameterless cancel
 * action.
 */
using Fenvivia.Common.Storage.Declaration;
using System;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class WebViewCredentialsArgs : EventArgs
    {
        /// <summary>
        /// Nothing here invokes or links the delegates; the order of calls is left to the code that
        /// raises and handles the event.
        /// </summary>
        public WebViewCredentialsArgs(AuthenticatorType storageType, String uri, Func<String, bool> checkUseRedirectUri, Func<String, String> useRedirectUri, Action<String> onRedirectUriFinished, Action cancel)
        {
            StorageType = storageType;
            Uri = uri;
            CheckUseRedirectUri = checkUseRedirectUri;
            UseRedirectUri = useRedirectUri;
            OnRedirectUriFinished = onRedirectUriFinished;
            Cancel = cancel;
        }

        public AuthenticatorType StorageType { get; }
        public String Uri { get; }
        public Func<String, bool> CheckUseRedirectUri { get; }
        public Func<String, String> UseRedirectUri { get; }
        public Action<String> OnRedirectUriFinished { get; }
        public Action Cancel { get; }
    }
}
