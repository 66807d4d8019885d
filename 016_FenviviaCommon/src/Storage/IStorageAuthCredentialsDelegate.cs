/*
 * Lets storage code ask the user interface for credentials without depending on it. Each method
 * shows some input and hands the result back through the callback it is given, as the
 * password-based authenticator below does to continue its sign-in.
 */
using System;
using System.Collections.Generic;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage
{
    public interface IStorageAuthCredentialsDelegate
    {
		void ShowUserPasswordInput(AuthenticatorType storage, Action<string, string> onUserPasswordInputFinished);

		void ShowServerUserPasswordInput(AuthenticatorType storage,
			Action<string, string, string> onServerUserPasswordInputFinished);

		void ShowServerUserPasswordCertificateInput(AuthenticatorType storage,
			Action<string, string, string, string> onServerUserPasswordCertificateInputFinished);

		void ShowInputField(AuthenticatorType storage, Action<string> onInputFieldFinished);

        void ShowWebView(string uri, Func<String, bool> checkUseRedirectUri, Action<String> onRedirectUriFinished);
        
        /// <summary>
        /// The callback receives an int, so the chosen entry is reported by position rather than by
        /// its text.
        /// </summary>
        void ShowListSelection(AuthenticatorType storage, List<string> listToDisplay, Action<int> onListItemSelected);
    }
}
