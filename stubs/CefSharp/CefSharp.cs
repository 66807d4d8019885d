// Stands in for CefSharp (CefSharp.Common, CefSharp.Wpf and the example request handler), the
// embedded Chromium browser, which is not served. A browser is not rebuilt here: the control never
// initializes a renderer, so it loads nothing and raises no events; only the members the program
// calls exist.
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace CefSharp
{
    public enum CefErrorCode
    {
        None = 0,
        Aborted = -3,
        CertificateTransparencyRequired = -214
    }

    [Flags]
    public enum CertStatus
    {
        None = 0,
        CommonNameInvalid = 1 << 0,
        DateInvalid = 1 << 1,
        AuthorityInvalid = 1 << 2,
        Revoked = 1 << 6,
        Invalid = 1 << 7
    }

    public enum CefMenuCommand
    {
        NotFound = -1
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0
    }

    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
    }

    public interface IContextMenuParams
    {
    }

    public interface IRunContextMenuCallback
    {
    }

    public interface IMenuModel
    {
        bool Clear();
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IRequestCallback
    {
        void Continue(bool allow);
    }

    public interface ISslInfo
    {
        CertStatus CertStatus { get; }

        X509Certificate2 X509Certificate { get; }
    }

    public interface IRequestHandler
    {
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public CefErrorCode ErrorCode { get; set; }

        public string ErrorText { get; set; }

        public string FailedUrl { get; set; }
    }

    public class BrowserSettings
    {
        public uint BackgroundColor { get; set; }

        public int WindowlessFrameRate { get; set; }
    }

    /// <summary>
    /// The browser's cookie store: with no browser process there are no cookies to delete.
    /// </summary>
    public class CookieManager
    {
        public Task<int> DeleteCookiesAsync(string url, string name)
        {
            return Task.FromResult(0);
        }
    }

    public static class Cef
    {
        private static readonly CookieManager GlobalCookieManager = new CookieManager();

        public static CookieManager GetGlobalCookieManager()
        {
            return GlobalCookieManager;
        }

        public static uint ColorSetARGB(uint a, uint r, uint g, uint b)
        {
            return (a << 24) | (r << 16) | (g << 8) | b;
        }
    }
}

namespace CefSharp.Wpf
{
    /// <summary>
    /// The browser control: it remembers the address asked for and never starts a renderer.
    /// </summary>
    public class ChromiumWebBrowser : System.Windows.Controls.ContentControl, IWebBrowser
    {
        public IRequestHandler RequestHandler { get; set; }

        public IContextMenuHandler MenuHandler { get; set; }

        public bool IsBrowserInitialized { get; private set; }

        public bool IsLoading { get; private set; }

        public string Address { get; private set; }

        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event System.Windows.DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

        public void Load(string url)
        {
            Address = url;
        }
    }
}

namespace CefSharp.Example.RequestEventHandler
{
    public class OnBeforeBrowseEventArgs : EventArgs
    {
        public IRequest Request { get; set; }

        public bool CancelNavigation { get; set; }
    }

    public class OnCertificateErrorEventArgs : EventArgs
    {
        public CefErrorCode ErrorCode { get; set; }

        public string RequestUrl { get; set; }

        public ISslInfo SSLInfo { get; set; }

        public IRequestCallback Callback { get; set; }

        public bool ContinueAsync { get; set; }
    }

    /// <summary>
    /// The example request handler that routes the browser's request callbacks to events; with no
    /// browser process nothing raises them.
    /// </summary>
    public class CefEventHandler : IRequestHandler
    {
        public event EventHandler<OnBeforeBrowseEventArgs> OnBeforeBrowseEvent;

        public event EventHandler<OnCertificateErrorEventArgs> OnCertificateErrorEvent;
    }
}
