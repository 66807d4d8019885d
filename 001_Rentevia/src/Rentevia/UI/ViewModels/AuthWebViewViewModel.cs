/*
 * Hosts the embedded Chromium browser that runs an OAuth sign-in and watches each navigation for
 * the app's redirect URI. OnNavigatedTo stores the start URI and the caller's callbacks, and the
 * WebView setter wires the request, menu, error and initialization handlers and then loads that
 * URI. Every navigation goes through CheckForWebViewRedirected, which can rewrite the target or,
 * once the redirect is recognised, close the window and pass the final URL to the caller. When the
 * window closes, all browser cookies are deleted, and the cancel callback runs unless the redirect
 * was reached first.
 */
using System;
using System.Runtime;
using CefSharp;
using CefSharp.Example.RequestEventHandler;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.UI.WPF;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.ViewModels
{
    public class AuthWebViewViewModel : RenteviaBaseViewModel
    {
        /// <summary>
        /// Query keys whose values are sensitive; this list goes to the logger's helper together
        /// with the parameter dictionary, both on load errors and on redirects.
        /// </summary>
        private static readonly string[] OAuthParameterKeysToObfuscate = { "code", "access_token", "refresh_token", "password", "client_id", "client_secret" };
        private Action _cancel;
        private Action<string> _onRedirectUriFinished;
        private Func<string, bool> _checkUseRedirectUri;
        private Func<string, string> _useRedirectUri;
        private string _uri;
        /// <summary>
        /// Set only when the redirect URI is recognised; OnClosing reads it to choose between a
        /// normal finish and a user cancel, then clears it.
        /// </summary>
        private bool _redirectUriHit;
        private string _providerName;
        private CefSharp.Wpf.ChromiumWebBrowser _webView;
        
        public CefSharp.Wpf.ChromiumWebBrowser WebView
        {
            get { return _webView; }
            set
            {
                // A null assignment is ignored, so the handlers below are attached only for a real
                // browser instance.
                if (value == null)
                {
                    return;
                }

                _webView = value;
                var cefRequestHandler = new CTIgnoringRequestHandler();
                cefRequestHandler.OnBeforeBrowseEvent += OnRequestHandlerResourceBeforeBrowseEvent;
                _webView.RequestHandler = cefRequestHandler;
                _webView.MenuHandler = new DisableContextMenuHandler();
                _webView.LoadError += (sender, eventArgs) =>
                {
                    // Aborted loads are not logged, so only real failures reach the error log.
                    if (eventArgs.ErrorCode == CefErrorCode.Aborted)
                    {
                        return;
                    }

                    // The URL is logged in two parts: the bare address, and its query parameters
                    // after they pass through the logger's helper with the sensitive-key list.
                    var url = eventArgs.FailedUrl ?? string.Empty;
                    var urlWithoutParameters = HttpUtils.UrlWithoutParameters(url);
                    var obfuscatedParameters = Log.Obfuscate(HttpUtils.UrlToParameterDictionary(url), OAuthParameterKeysToObfuscate);
                    Log.Browser.ErrorWithData(
                        "[CEF Browser] AuthWebView - LoadError",
                        new
                        {
                            eventArgs.ErrorCode,
                            eventArgs.ErrorText,
                            Url = urlWithoutParameters,
                            Parameters = obfuscatedParameters
                        });
                };
                _webView.IsBrowserInitializedChanged += (sender, eventArgs) =>
                {
                    // The first load waits until the browser reports it is initialized, and it
                    // uses the URI stored by OnNavigatedTo.
                    if (_webView.IsBrowserInitialized)
                    {
                        _webView.Load(_uri);
                    }
                };
            }
        }

        private void OnRequestHandlerResourceBeforeBrowseEvent(object sender, OnBeforeBrowseEventArgs args)
        {
            // Cancelling here stops the browser from following the redirect once it has been
            // handed to the caller.
            if (CheckForWebViewRedirected(args.Request.Url))
            {
                args.CancelNavigation = true;
            }
        }

        public AuthWebViewViewModel()
        {
            // Refresh reloads the start URI, and it is enabled only while a browser exists and is
            // not already loading.
            RefreshCommand = CreateRelayCommand(() => WebView?.Load(_uri), () => WebView != null && !WebView.IsLoading);
        }

        public GalaSoft.MvvmLight.CommandWpf.RelayCommand RefreshCommand { get; set; }
        public Action CloseWindow { get; set; }

        public string ProviderName
        {
            get { return _providerName; }
            set
            {
                Set(() => ProviderName, ref _providerName, value);
            }
        }

        /// <summary>
        /// Decodes the URL, logs it, and asks the caller's mapping callback for the URL to use. If
        /// the mapping changes the URL, the browser loads the mapped URL and false is returned, so
        /// the original navigation is not cancelled. If the mapping leaves it unchanged and the
        /// caller accepts it as the redirect URI, the flag is set, the window closes on the UI
        /// thread, the URL goes to the completion callback, and true is returned. A null URL is
        /// passed to the callbacks as an empty string.
        /// </summary>
        private bool CheckForWebViewRedirected([CanBeNull] string url)
        {
            if (url != null)
            {
                // Decoding comes first so the callbacks compare the plain form; for example, a
                // parameter written as x%2Fy is seen as x/y.
                url = HttpUtils.UrlDecode(url);
            }

            Log.Browser.InfoWithData(
                "[CEF Browser] AuthWebView - WebViewRedirected",
                new
                {
                    Url = HttpUtils.UrlWithoutParameters(url),
                    Parameters = Log.Obfuscate(HttpUtils.UrlToParameterDictionary(url ?? string.Empty), OAuthParameterKeysToObfuscate)
                });

            try
            {
                var realUrl = _useRedirectUri(url ?? string.Empty);
                if (url != null && realUrl != url)
                {
                    _webView.Load(realUrl);
                }
                else if (_checkUseRedirectUri(realUrl ?? string.Empty))
                {
                    _redirectUriHit = true;
                    DispatcherHelper.InvokeOnUI(CloseWindow);
                    _onRedirectUriFinished(realUrl);
                    return true;
                }
            }
            catch (OperationCanceledException)
            {
            }

            return false;
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            // Arguments of any other type leave the callbacks and URI from the previous navigation
            // in place.
            var navigationArgs = args as AuthenticateNavigationEventArgs;
            if (navigationArgs != null)
            {
                _cancel = navigationArgs.Cancel;
                _onRedirectUriFinished = navigationArgs.OnRedirectUriFinished;
                _checkUseRedirectUri = navigationArgs.CheckUseRedirectUri;
                _useRedirectUri = navigationArgs.UseRedirectUri;
                _uri = navigationArgs.Uri;
                ProviderName = Fenvivia.Common.Storage.Declaration.AuthenticatorTypeHelper.GetDisplayName(navigationArgs.StorageType);
            }

            base.OnNavigatedTo(args);
        }

        public async void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty URL and an empty name delete every cookie, so each sign-in starts without
            // an earlier session.
            await Cef.GetGlobalCookieManager().DeleteCookiesAsync(string.Empty, string.Empty);

            if (_redirectUriHit)
            {
                _redirectUriHit = false;
            }
            else
            {
                // Closing the window before the redirect was reached is reported to the caller as
                // a cancel.
                _cancel();
            }

            // Detaching the handler stops a browser that outlives this window from still calling
            // back into this view model.
            var requestHandler = _webView.RequestHandler as CTIgnoringRequestHandler;
            if (requestHandler != null)
            {
                requestHandler.OnBeforeBrowseEvent -= OnRequestHandlerResourceBeforeBrowseEvent;
            }
        }
    }
}
