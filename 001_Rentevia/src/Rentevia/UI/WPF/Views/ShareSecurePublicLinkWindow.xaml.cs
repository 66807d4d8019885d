/*
 * Hosts a WebView2 browser that opens a sharing page by POSTing an encrypted fragment, then closes
 * itself when that page navigates to a success address. The constructor hooks Initialize, which
 * configures the browser and attaches the navigation and process handlers. Show stores the
 * navigation arguments that CoreWebView2InitializationCompleted later reads to build the request.
 * _errorOccurred carries an initialization failure from Initialize to Show. Closing detaches the
 * handlers, disposes the browser and navigates the app back to its main view.
 */
using Rentevia.Core.KeyServer;
using Rentevia.UI.ViewModels;
using Microsoft.Web.WebView2.Core;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for ShareSecurePublicLinkWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ShareSecurePublicLinkWindow
    {
        /// <summary>
        /// Set when Initialize fails; Show then closes the window instead of displaying it.
        /// </summary>
        private bool _errorOccurred;
        private ShareSecurePublicLinkNavigationArgs _navigationArgs;

        public ShareSecurePublicLinkWindow()
        {
            // Attached before InitializeComponent, which can raise Initialized.
            Initialized += Initialize;
            InitializeComponent();
            SetCustomTitleBar(TitleBarGrid, TitleBar, ResizeMode.CanResize);
        }

        private async void Initialize(object sender, EventArgs e)
        {
            try
            {
                // Hooked before Apply so that the completion event raised during setup is not
                // missed.
                WebView.CoreWebView2InitializationCompleted += CoreWebView2InitializationCompleted;
                await WebView2Configuration.Apply(WebView);

                // CoreWebView2 exists only after Apply has completed, so these handlers are
                // attached after the await.
                WebView.CoreWebView2.ProcessFailed += WebViewProcessFailed;
                WebView.NavigationCompleted += NavigationCompleted;
                WebView.NavigationStarting += NavigationStarting;
            }
            catch (Exception ex)
            {
                Log.AppInfo.Error(ex);
                _errorOccurred = true;
            }
        }

        private void WebViewProcessFailed(object sender, CoreWebView2ProcessFailedEventArgs e)
        {
            Log.Browser.Error($"WebView process failed:",
                new { e.ProcessFailedKind, e.ProcessDescription, e.Reason, e.ExitCode });
            Close();
        }

        private void NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // Only an exact string match on the success address cancels that navigation and closes
            // the window.
            if (e.Uri == ApplicationServer.Current.WhisplySharingSuccessScheme)
            {
                e.Cancel = true;
                Close();
            }
        }

        private void NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                Log.Browser.Error("WebView2 failed to navigate:", e.WebErrorStatus);
                return;
            }

            // Runs after every successful navigation, so each newly loaded page gets the script.
            WebView.ExecuteScriptAsync(JavaScriptOverrides.GetUntagClicksOverride());
        }

        public override void Show(SecNavigationEventArgs args)
        {
            if (!(args is ShareSecurePublicLinkNavigationArgs navArgs) || _errorOccurred)
            {
                Close();
                return;
            }

            _navigationArgs = navArgs;
            base.Show(args);
            // We don't need to be always visible here
            this.Topmost = false;
        }

        private void CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            try
            {
                // Reads _navigationArgs, so Show must have stored it before initialization
                // completes; if it has not, the exception is caught below and the window closes.
                var url = $"{ApplicationServer.Current.WhisplyUrl}/?type=encryptedLink&token=" + _navigationArgs.Key + "&noHead=1";

                var requestContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("data", _navigationArgs.EncryptedFragment)
                });

                // Blocks until the form body, data=<url-encoded fragment>, is available as a
                // stream.
                var requestData = requestContent.ReadAsStreamAsync().Result;

                // The content headers supply the form Content-Type for the POST.
                var request = WebView.CoreWebView2.Environment.CreateWebResourceRequest(
                    url,
                    HttpMethod.Post.ToString(),
                    requestData,
                    requestContent.Headers.ToString()
                );

                WebView.CoreWebView2.NavigateWithWebResourceRequest(request);
            }
            catch (Exception ex)
            {
                Log.Browser.Error("WebView2 failed to initalize:", ex);
                Close();
            }
        }

        protected override void OnClosingWindow(object sender, CancelEventArgs cancelEventArgs)
        {
            WebView.CoreWebView2InitializationCompleted -= CoreWebView2InitializationCompleted;
            WebView.NavigationStarting -= NavigationStarting;
            WebView.NavigationCompleted -= NavigationCompleted;

            // The CoreWebView2 object may not exist yet, so it is retrieved with TryGetCoreWebView2
            // before its event handler is removed.
            if (WebView.TryGetCoreWebView2(out var coreWebView))
            {
                coreWebView.ProcessFailed -= WebViewProcessFailed;
            }

            WebView.Dispose();

            // Returns the app to its main view whenever this window closes.
            App.LegacyRenteviaApp.Navigate(this, SecNavigationEventArgs.MainArgs);

            base.OnClosingWindow(sender, cancelEventArgs);
        }
    }
}
