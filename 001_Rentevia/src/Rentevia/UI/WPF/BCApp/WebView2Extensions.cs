using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace Rentevia.UI.WPF.BCApp
{
    public static class WebView2Extensions
    {
        /// <summary>
        /// WebView2 property CoreWebView2 throws an InvalidOperationException if aggregated app
        /// content is serviced in the WebView2 component; for example, if WebView2.NavigateToString
        /// or WebView2.CoreWebView2.NavigateToString has been called.
        ///
        /// We simply added this try/catch to prevent the exception to be thrown. The WebView2 team
        /// is already aware of bug and will adress it in a future release.
        ///
        /// Workaround will change if they do adress the issue.
        /// </summary>
        public static bool TryGetCoreWebView2(this WebView2 webView2, out CoreWebView2 coreWebView2)
        {
            try
            {
                // The getter may throw, for example after NavigateToString, so both a throw and
                // null become a false result.
                coreWebView2 = webView2.CoreWebView2;
                return coreWebView2 != null;
            }
            catch
            {
                // The out value is always null when the method returns false.
                coreWebView2 = null;
                return false;
            }
        }
    }
}
