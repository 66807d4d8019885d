/*
 * Callbacks that let authentication code drive host UI. Each Show method gets the requesting
 * authenticator and a continuation that receives what the user entered or selected; separate calls
 * signal the dialog opening and closing.
 */
using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.Declaration
{
    public interface ILocationAuthDelegate
    {
        bool OnAuthDialogOpen();
        void OnShowInputField(IStorageAuthenticator storage, Action<string> onInputFieldFinished);
        void OnShowUserPasswordInput(IStorageAuthenticator storage, Action<string, string> onUserPasswordInputFinished);
        void OnShowServerUserPasswordInput(IStorageAuthenticator storage, Action<string, string, string> onServerUserPasswordInputFinished);
        void OnShowListSelection(IStorageAuthenticator storage, List<string> listToDisplay, Action<int> onListItemSelected);
        /// <summary>
        /// Takes a URI instead of an authenticator, plus a predicate over URI strings and a
        /// continuation that receives one string.
        /// </summary>
        void OnShowWebView(string uri, Func<string, bool> checkUseRedirectUri, Action<string> onRedirectUriFinished);
        void OnAuthDialogClose();
    }
}
