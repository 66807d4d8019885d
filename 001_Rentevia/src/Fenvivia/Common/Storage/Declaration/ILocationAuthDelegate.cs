using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.Declaration
{
    /// <summary>
    /// Calls run in order: OnAuthDialogOpen, then any of the input callbacks, then
    /// OnAuthDialogClose. Each input method hands back its result through the supplied callback
    /// rather than a return value.
    /// </summary>
    public interface ILocationAuthDelegate
    {
        // Method is executed upon starting the whole authentication dialog process.
        bool OnAuthDialogOpen();

        // When authentication interface needs to receive some kind of single textual input via GUI.
        void OnShowInputField(IStorageAuthenticator storage, Action<string> onInputFieldFinished);

        // When authentication interface needs to receive a key-value pair entered by the end-user
        // via GUI such as (userName, password).
        void OnShowUserPasswordInput(IStorageAuthenticator storage, Action<string, string> onUserPasswordInputFinished);

        // When authentication interface needs to receive a server address and user credentials of format (server, user, password)
        void OnShowServerUserPasswordInput(IStorageAuthenticator storage, Action<string, string, string> onServerUserPasswordInputFinished);

        // When a list is set to display and one item can be selected
        void OnShowListSelection(IStorageAuthenticator storage, List<string> listToDisplay, Action<int> onListItemSelected);

        // Open internal web view
        void OnShowWebView(string uri, Func<string, bool> checkUseRedirectUri, Action<string> onRedirectUriFinished);

        // Method is executed upon closing the whole authentication dialog process.
        void OnAuthDialogClose();
    }
}
