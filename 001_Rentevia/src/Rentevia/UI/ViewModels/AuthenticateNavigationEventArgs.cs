/*
 * Carries what an authentication page needs: the authenticator type, a start URI, and callbacks to
 * test a redirect URI, map it to a string, report its completion and cancel. The IO_Authenticate
 * string is passed to the base, and the private constructor leaves Create as the only way to build
 * an instance.
 */
using System;
using Fenvivia.Common.Storage.Declaration;
using Rentevia.Assets;
using Rentevia.Core;

namespace Rentevia.UI.ViewModels
{
    public class AuthenticateNavigationEventArgs : SecNavigationEventArgs
    {
        private AuthenticateNavigationEventArgs(AuthenticatorType authenticatorType, string uri, Func<string, bool> checkUseRedirectUri, Func<string, string> useRedirectUri, Action<string> onRedirectUriFinished, Action cancel)
            : base(Assets.Strings.SecStrings.IO_Authenticate)
        {
            // The authenticator type is exposed under the name StorageType.
            StorageType = authenticatorType;

            Uri = uri;

            UseRedirectUri = useRedirectUri;

            OnRedirectUriFinished = onRedirectUriFinished;

            CheckUseRedirectUri = checkUseRedirectUri;

            Cancel = cancel;
        }

        public AuthenticatorType StorageType { get; }

        public string Uri { get; }

        public Func<string, bool> CheckUseRedirectUri { get; }

        public Func<string, string> UseRedirectUri { get; }

        public Action<string> OnRedirectUriFinished { get; }

        public Action Cancel { get; }

        /// <summary>
        /// Forwards every argument unchanged; nothing is checked for null here.
        /// </summary>
        public static AuthenticateNavigationEventArgs Create(AuthenticatorType storageType, string uri, Func<string, bool> checkUseRedirectUri, Func<string, string> useRedirectUri, Action<string> onRedirectUriFinished, Action cancel)
        {
            return new AuthenticateNavigationEventArgs(storageType, uri, checkUseRedirectUri, useRedirectUri, onRedirectUriFinished, cancel);
        }
    }
}
