/*
 * Gives COM clients one method that forwards a URI to Launcher.LaunchWebsite.
 */
using System.Runtime.InteropServices;
using Fenvivia.Common;

namespace Rentevia.UI.WPF.Views
{
    [ComVisible(true)]
    public class InAppNewsScriptingObject
    {
        public void Href(string uri)
        {
            Launcher.LaunchWebsite(uri);
        }
    }
}
