using System;
using System.Collections.Generic;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus.Events;

namespace Fenvivia.Common.Storage.EventBus
{
    /// <summary>
    /// Hands the credential prompts of the providers that ask through
    /// StorageService.StorageAuthCredentialsDelegate to the StorageEventBus, where the user
    /// interface answers them.
    /// </summary>
    public class StorageEventBusCredentialsDelegate : IStorageAuthCredentialsDelegate
    {
        public void ShowUserPasswordInput(AuthenticatorType storage, Action<string, string> onUserPasswordInputFinished)
        {
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(storage, onUserPasswordInputFinished));
        }

        public void ShowServerUserPasswordInput(AuthenticatorType storage, Action<string, string, string> onServerUserPasswordInputFinished)
        {
            StorageEventBus.Instance.OnServerUserPasswordInputCredentials(new ServerUserPasswordInputCredentialsArgs(storage, onServerUserPasswordInputFinished));
        }

        /// <summary>
        /// The bus asks for no certificate, so none is handed back.
        /// </summary>
        public void ShowServerUserPasswordCertificateInput(AuthenticatorType storage, Action<string, string, string, string> onServerUserPasswordCertificateInputFinished)
        {
            ShowServerUserPasswordInput(storage, (server, username, password) => onServerUserPasswordCertificateInputFinished(server, username, password, null));
        }

        public void ShowInputField(AuthenticatorType storage, Action<string> onInputFieldFinished)
        {
            StorageEventBus.Instance.OnInputFieldCredentials(new InputFieldCredentialsArgs(storage, onInputFieldFinished));
        }

        /// <summary>
        /// This prompt names no provider and cannot be cancelled by the caller.
        /// </summary>
        public void ShowWebView(string uri, Func<string, bool> checkUseRedirectUri, Action<string> onRedirectUriFinished)
        {
            StorageEventBus.Instance.OnWebViewCredentials(new WebViewCredentialsArgs(default(AuthenticatorType), uri, checkUseRedirectUri, redirectUri => redirectUri, onRedirectUriFinished, () => { }));
        }

        public void ShowListSelection(AuthenticatorType storage, List<string> listToDisplay, Action<int> onListItemSelected)
        {
            StorageEventBus.Instance.OnListSelectionCredentials(new ListSelectionCredentialsArgs(storage, listToDisplay, onListItemSelected));
        }
    }
}
