using Rentevia.Core.KeyServer;
using Rentevia.UI.Common;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.Views;
using Rentevia.UI.WPF.Views.Permissions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.EventBus;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// The start-up half: what the app starts beside its services, and the windows navigation shows.
    /// </summary>
    public sealed partial class LegacyRenteviaApp
    {
        /// <summary>
        /// Called by App once ServicesHolder has created the services.
        /// </summary>
        public void Start()
        {
            _appNotificationHelper = new BulkOperationNotificationHelper(_secNotifyIcon);
            _loginWindow = CreateWindow(() => new LoginWindow());
            _settingsWindow = CreateWindow(() => new SettingsWindow());
            _aboutWindow = CreateWindow(() => new AboutWindow());
            _helpWindow = CreateWindow(() => new HelpWindow());
            _tutorialWindow = CreateWindow(() => new TutorialWindow());

            StorageEventBus.Instance.WebViewCredentials += OnWebViewCredentialsRequired;
            StorageEventBus.Instance.BrowserCredentials += OnBrowserCredentialRequired;
            WebView2Configuration.IncompatibleRuntimeDetected += OnSecDetailedException;

            StartAnalytics();
            VerifyRandomImplementation();
            CheckForUpdates(false);
        }

        private void NavigateOnUI(SecNavigationEventArgs args)
        {
            Log.Navigation.Info("Navigating", args);
            switch (args)
            {
                case LoginNavigationArgs _:
                case SignUpNavigationArgs _:
                case PassphraseNavigationArgs _:
                case HandleInvalidSSLNavigationArgs _:
                case UpgradeNavigationArgs _:
                    _loginWindow.Show(args);
                    break;
                case SettingsNavigationArgs _:
                    _settingsWindow.Show(args);
                    break;
                case ShareSecurePublicLinkNavigationArgs _:
                    OpenWindow(() => new ShareSecurePublicLinkWindow()).Show(args);
                    break;
                case SharePublicLinkNotSupportedEventArgs _:
                    OpenWindow(() => new ShareSecurePublicLinkNotSupportedWindow()).Show(args);
                    break;
                case AccessDeniedNavigationArgs _:
                    OpenWindow(() => new AccessDeniedWindow()).Show(args);
                    break;
                case ManagePermissionNavigationArgs _:
                    OpenWindow(() => new ManagePermissionWindow()).Show(args);
                    break;
                default:
                    if (args.Is(ApplicationPage.AppProtection))
                        _loginWindow.Show(args);
                    else if (args.Is(ApplicationPage.About))
                        _aboutWindow.Show(args);
                    else if (args.Is(ApplicationPage.Help))
                        _helpWindow.Show(args);
                    else if (args.Is(ApplicationPage.Tutorial))
                        _tutorialWindow.Show(args);
                    else if (args.Is(ApplicationPage.Main) || args.Is(ApplicationPage.Tour))
                        OpenWindow(() => new MainWindow()).Show(args);
                    else if (args.Is(ApplicationPage.AddMobileLocationsWindow))
                        OpenWindow(() => new AddMobileLocationsWindow()).Show(args);
                    else if (args.Is(ApplicationPage.CloseOtherWindows))
                        CloseOpenWindows(args.Sender as BaseWindow);
                    else
                        // In-app news has no window in the code.
                        Log.Navigation.Info("No window for the navigation", args);
                    break;
            }
        }

        /// <summary>
        /// The secure-link web app's address that a shared link's data is appended to, and the
        /// query part the auth code follows (both query forms inferred).
        /// </summary>
        private static string PublicLinkUrl => $"{ApplicationServer.Current.WhisplyUrl}/?type=publicLink&data=";

        private const string AuthCodeQueryParam = "&authCode=";

        /// <summary>
        /// The about window holds the update state.
        /// </summary>
        private void ShowUpdateDialog(UpdateInfo updateInfo, bool userInitiated)
        {
            _aboutWindow.Show(SecNavigationEventArgs.AboutArgs);
        }
    }
}
