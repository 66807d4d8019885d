/*
 * Hides the browser's right-click menu in a CefSharp control by emptying the menu model before it
 * is shown. The other callbacks return false or do nothing, so CefSharp's own menu handling runs
 * with no entries.
 */
namespace Rentevia.UI.WPF
{
    public class DisableContextMenuHandler : CefSharp.IContextMenuHandler
    {
        public void OnBeforeContextMenu(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.IMenuModel model)
        {
            // Clearing the model removes every entry CefSharp would have offered; with an empty
            // model no menu appears.
            model.Clear();
        }

        public bool OnContextMenuCommand(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.CefMenuCommand commandId, CefSharp.CefEventFlags eventFlags)
        {
            return false;
        }

        public void OnContextMenuDismissed(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame)
        {
        }

        public bool RunContextMenu(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IContextMenuParams parameters, CefSharp.IMenuModel model, CefSharp.IRunContextMenuCallback callback)
        {
            // False lets CefSharp show its own menu, which is the cleared model.
            return false;
        }
    }
}
