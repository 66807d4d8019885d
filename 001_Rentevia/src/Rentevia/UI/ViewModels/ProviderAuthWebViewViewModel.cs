/*
 * Drives an embedded WebView2 browser through a provider sign-in. Navigation arguments supply the
 * start URL and the callbacks, InitWebView2Async wires up the control and loads that URL, and each
 * navigation start is checked against the callbacks. If useRedirectUri rewrites a URL, the browser
 * is sent to the rewritten URL. If checkUseRedirectUri accepts a URL, that navigation is
 * cancelled, the window is closed and onRedirectUriFinished receives the URL. On closing, cookies
 * for the start host are deleted, the handlers are detached and the control is disposed; cancel
 * then runs unless a redirect was accepted.
 */
using Rentevia.Core;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.ComponentModel;
using Microsoft.Web.WebView2.Wpf;
using Microsoft.Web.WebView2.Core;
using Fenvivia.Common.Logging;
using Rentevia.UI.WPF.BCApp;
using System.Reflection;
using System.Threading.Tasks;
using Fenvivia.Common.Http;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.UI.ViewModels
{
    public class ProviderAuthWebViewViewModel : RenteviaBaseViewModel
    {
        #region Fields

        /// <summary>
        /// The callbacks and the start URL are copied in OnNavigatedTo and stay null if the
        /// navigation arguments are of another type.
        /// </summary>
        private Action cancel;
        private Action<string> onRedirectUriFinished;
        private Func<string, bool> checkUseRedirectUri;
        private Func<string, string> useRedirectUri;
        private string sharedUrl;
        /// <summary>
        /// Set when a redirect is accepted; OnClosing reads it to choose between resetting it and
        /// calling cancel.
        /// </summary>
        private bool useBrowserSuccess;

        #endregion

        #region Properties

        /// <summary>
        /// Assigned only at the end of a successful InitWebView2Async, so RefreshCommand stays
        /// disabled until then.
        /// </summary>
        private WebView2 webView2;
        public WebView2 WebView2
        {
            get { return this.webView2; }
            private set { this.webView2 = value; }
        }

        private RelayCommand customCommand;
        public RelayCommand RefreshCommand
        {
            get { return this.customCommand; }
            set { this.customCommand = value; }
        }

        private Action closeWindow;
        public Action CloseWindow
        {
            get { return this.closeWindow; }
            set { this.closeWindow = value; }
        }

        private string providerName = null;
        public string ProviderName
        {
            get
            {
                return this.providerName;
            }
            set
            {
                Set(() => ProviderName, ref this.providerName, value);
            }
        }
        #endregion

        #region Constructor
        public ProviderAuthWebViewViewModel()
        {
            // Refresh reloads the start URL rather than the current page; it can run only once the
            // control is set and loaded.
            this.RefreshCommand = CreateRelayCommand(() =>
            {
                this.WebView2.Source = new Uri(this.sharedUrl);
            },
            () =>
            {
                return this.WebView2 != null && this.WebView2.IsLoaded == true;
            });
        }
        #endregion

        #region NavigationFunctions
        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            if (args is AuthenticateNavigationEventArgs eventArgs)
            {
                this.cancel = eventArgs.Cancel;
                this.onRedirectUriFinished = eventArgs.OnRedirectUriFinished;
                this.checkUseRedirectUri = eventArgs.CheckUseRedirectUri;
                this.useRedirectUri = eventArgs.UseRedirectUri;
                this.sharedUrl = eventArgs.Uri;
                this.ProviderName = AuthenticatorTypeHelper.GetDisplayName(eventArgs.StorageType);
            }

            base.OnNavigatedTo(args);
        }

        /// <summary>
        /// This is async void because it handles the window's Closing event. It never sets
        /// e.Cancel, so closing always proceeds, and the steps after the first await may run after
        /// the handler has returned.
        /// </summary>
        public async void OnClosing(object sender, CancelEventArgs e)
        {
            // Cookies are cleared before disposal, because ClearCookiesAsync needs a live
            // CoreWebView2.
            await this.ClearCookiesAsync();

            try
            {
                // Do not await CoreWebView2 UI thread handlers!
                if (this.WebView2 != null)
                {
                    this.WebView2.NavigationStarting -= this.WebView2_NavigationStarting;

                    if (this.WebView2.TryGetCoreWebView2(out CoreWebView2 coreWebView2))
                    {
                        coreWebView2.ProcessFailed -= this.WebView2_ProcessFailed;
                    }

                    // HwndHost is disposed as the last resort to unlock the profile directory
                    this.WebView2.Dispose();
                }
            }
            catch (ObjectDisposedException)
            { }

            // An accepted redirect is consumed here; any other close calls cancel.
            if (this.useBrowserSuccess)
            {
                this.useBrowserSuccess = false;
            }
            else
            {
                this.cancel();
            }
        }

        private async Task ClearCookiesAsync()
        {
            try
            {
                if (!this.WebView2.TryGetCoreWebView2(out CoreWebView2 coreWebView2))
                {
                    Log.Browser.Warn($"{nameof(ProviderAuthWebViewViewModel)}.{MethodBase.GetCurrentMethod().Name}: Could not clear cookies because WebView2 was disposed");
                    return;
                }

                var cookieManager = coreWebView2.CookieManager;

                if (cookieManager != null && Uri.TryCreate(this.sharedUrl, UriKind.RelativeOrAbsolute, out Uri uri))
                {
                    var cookieUri = uri.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped);

                    var cookies = await cookieManager.GetCookiesAsync(cookieUri);

                    foreach (var cookie in cookies)
                    {
                        cookieManager.DeleteCookie(cookie);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Browser.Error($"{nameof(ProviderAuthWebViewViewModel)}.{nameof(this.ClearCookiesAsync)}: Could not clear cookies", ex);
            }
        }
        #endregion


        #region Web

        /// <summary>
        /// Returns true to cancel the navigation. useRedirectUri runs on the decoded URL, with an
        /// empty string passed in place of null. If it returns a different URL, the browser is sent
        /// there and this navigation goes on; otherwise checkUseRedirectUri decides whether this is
        /// the final redirect.
        /// </summary>
        private bool WebView2_HandleNavigation(string newUrl, Action<string> setNewUrl)
        {
            if (newUrl != null)
            {
                newUrl = HttpUtils.UrlDecode(newUrl);
            }

            Log.Browser.Info("Loading page...", (newUrl: HttpUtils.UrlWithoutParameters(newUrl), newUrlParameter: HttpUtils.UrlToParameterDictionary(newUrl ?? string.Empty, true).ToObfuscatedString()));

            try
            {
                // for new URL
                var useUrl = this.useRedirectUri(newUrl ?? string.Empty);
                if (newUrl != null && useUrl != newUrl)
                {
                    setNewUrl(useUrl);
                }
                // for redirect URL
                else if (this.checkUseRedirectUri(useUrl ?? string.Empty))
                {
                    this.useBrowserSuccess = true;

                    // close window
                    DispatcherHelper.InvokeOnUI(this.CloseWindow);
                    this.onRedirectUriFinished(useUrl);
                    return true;
                }
            }
            catch (OperationCanceledException)
            { }

            // An OperationCanceledException from the callbacks lets the navigation go ahead.
            return false;
        }
        #endregion

        #region WebView2 setup

        /// <summary>
        /// The NavigationStarting handler is attached before Apply, but ProcessFailed only after
        /// it, because the handler is attached through CoreWebView2, which this code expects Apply
        /// to have created. Any failure is logged and leaves WebView2 unset.
        /// </summary>
        public async Task InitWebView2Async(WebView2 webView2)
        {
            try
            {
                webView2.NavigationStarting += this.WebView2_NavigationStarting;

                await WebView2Configuration.Apply(webView2);

                webView2.CoreWebView2.ProcessFailed += this.WebView2_ProcessFailed;
                webView2.Source = new Uri(this.sharedUrl);
                this.WebView2 = webView2;
            }
            catch (Exception ex)
            {
                Log.Browser.Error($"{nameof(ProviderAuthWebViewViewModel)}.{nameof(this.InitWebView2Async)}: Could not initialize webview2", ex);
            }
        }

        private void WebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Cancelling an accepted redirect keeps the browser from loading it.
            e.Cancel = this.WebView2_HandleNavigation(e.Uri, uri => this.setNewUrl(uri));
        }

        private void setNewUrl(string uri)
        {
            this.WebView2.Source = new Uri(uri);
        }

        /// <summary>
        /// A browser process failure is logged and invokes CloseWindow, if one is set.
        /// </summary>
        private void WebView2_ProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            Log.Browser.Error($"WebView2 process failed.", new { e.ProcessFailedKind, e.ProcessDescription, e.Reason, e.ExitCode });
            this.CloseWindow?.Invoke();
        }
        #endregion
    }
}
