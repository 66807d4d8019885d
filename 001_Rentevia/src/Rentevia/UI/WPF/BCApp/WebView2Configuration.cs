using Fenvivia.Common;
using System;
using System.Threading.Tasks;
using Rentevia.Core;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

#nullable enable

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    ///     This class contains all configuration logic for our <see cref="WebView2"/> instances. This includes setting up
    ///     the environment, platform/build depending configuration and various runtime settings
    ///     (see <see cref="WebView2Settings"/> for some information on that).
    /// </summary>
    public static partial class WebView2Configuration
    {
        /// <summary>
        /// Raised only when the settings sync reports a problem after the core is created, so
        /// startup can continue and the UI decides how to react.
        /// </summary>
        public static event EventHandler<SecDetailedExceptionEventArgs>? IncompatibleRuntimeDetected; 
        
        /// <summary>
        /// All browser profile data lives under the app cache, which is why OnAppExit can remove it
        /// as one folder.
        /// </summary>
        private static string DetermineUserDataFolder()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.RenteviaCache), "WebView2");
        }

        public static string GetRuntimeVersion()
        {
            try
            {
                // Any failure of the probe, including a null result, collapses to "n/a", which
                // ThrowIfRuntimeIsNotInstalled treats as "no runtime".
                return CoreWebView2Environment.GetAvailableBrowserVersionString() ?? "n/a";
            }
            catch
            {
                return "n/a";
            }
        }

        public static void ThrowIfRuntimeIsNotInstalled()
        {
            var runtimeVersion = GetRuntimeVersion();

            // This compares against the exact sentinel returned by GetRuntimeVersion, so both must
            // change together.
            if (runtimeVersion == "n/a")
            {
                throw new NoRuntimeException();
            }
        }

        public static async Task Apply(WebView2 webView2)
        {
            try
            {
                // Give the user a hint when there's no runtime installed, it's one of the most common startup errors.
                // Without this NoRuntimeException is thrown from within WPF when the InitializeComponent method is called
                // and displayed in the "error view". Throwing this from here marks it as "desired behavior" (custom code) instead of an error.
                var environment = await CreateWebView2EnvironmentAsync();

                // The environment must be passed here, because the control can take only one
                // environment and the user data folder and arguments come from it.
                await webView2.EnsureCoreWebView2Async(environment);

                var settings = new WebView2Settings(webView2);
                // Settings are only queued at this point and are applied by SyncState.
                ApplySettings(settings);

                // A true result from SyncState is reported through the event instead of being
                // thrown, so Apply still completes normally.
                if (settings.SyncState())
                {
                    IncompatibleRuntimeDetected?.Invoke(null, new SecDetailedExceptionEventArgs(new IncompatibleRuntimeException()));
                }
            }
            catch (WebView2RuntimeNotFoundException exception)
            {
                // we should never get here after checking GetRuntimeVersion()
                throw new NoRuntimeException(exception);
            }
            catch (Exception exception)
            {
                // the runtime might be installed but is somehow incomplete, this happens quite often when the installation is interrupted (we want to see those)
                if (exception is InvalidOperationException && exception.Source == "Microsoft.Web.WebView2.Wpf")
                {
                    // Only an InvalidOperationException whose source is the WPF WebView2 assembly
                    // maps here, and other InvalidOperationExceptions fall through to the generic
                    // branch.
                    throw new BrowserProccessFailedException();
                }
                else if (exception is System.IO.FileNotFoundException)
                {
                    // A missing file while creating the environment or core is treated as a
                    // runtime that is too old.
                    throw new IncompatibleRuntimeException();
                }
                else
                {
                    // only this "vanilla" exception type is allowed to be handled by the UI logic and result in a restart of the app
                    throw Assert.Exception<Exception>(exception, Log.Browser);
                }
            }
        }

        private static async Task<CoreWebView2Environment> CreateWebView2EnvironmentAsync()
        {
            // This flag is always passed, and it is added only when the configured parameters do
            // not already contain it, ignoring case.
            const string hardwareVideoNew = "--enable-features=msHardwarevideo";

            // The fourth argument is passed as true and the other three as null.
            CoreWebView2EnvironmentOptions environemntOptions = new CoreWebView2EnvironmentOptions(null, null, null, true);

            var commandLineParameters = Fenvivia.Common.Configuration.WebView2CommandLineParameters ?? string.Empty;

            // For example, with configured parameters "--foo" the result is
            // "--enable-features=msHardwarevideo --foo", and with none TrimEnd leaves just the
            // flag.
            environemntOptions.AdditionalBrowserArguments = Fenvivia.Common.Extensions.CaseInsensitiveContains(commandLineParameters, hardwareVideoNew)
                ? commandLineParameters
                : (hardwareVideoNew + " " + commandLineParameters).TrimEnd();

            return await CoreWebView2Environment.CreateAsync(userDataFolder: DetermineUserDataFolder(), options: environemntOptions);
        }
        
        private static void ApplySettings(WebView2Settings settings)
        {
            // Every value here is queued with Defer, so later calls for the same property can
            // override earlier ones when the queue is applied in order.
            settings.Defer(x => x.AreDefaultContextMenusEnabled = false);
            settings.Defer(x => x.AreDefaultScriptDialogsEnabled = false);
            settings.Defer(x => x.AreDevToolsEnabled = false);
            settings.Defer(x => x.IsBuiltInErrorPageEnabled = false);
            settings.Defer(x => x.IsGeneralAutofillEnabled = false); // note: even when disabling autocomplete in the input tags this is still active and cannot be deactivated (bug in webview2).
            settings.Defer(x => x.IsPasswordAutosaveEnabled = false);
            settings.Defer(x => x.IsStatusBarEnabled = false);
            settings.Defer(x => x.IsZoomControlEnabled = false);
            // Marking every new-window request as handled stops pop-ups from opening outside the
            // app.
            settings.DeferAsync(x => x.NewWindowRequested += (sender, args) => args.Handled = true);

            // This must come after the locked-down defaults so that debug and test builds
            // re-enable those features. In other builds the compiler removes this call.
            EnableDevelopmentWindNetSettings(settings);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.Conditional("TESTBUILD")]
        private static void EnableDevelopmentWindNetSettings(WebView2Settings settings)
        {
            settings.Defer(x => x.AreDevToolsEnabled = true);
            settings.Defer(settings => settings.IsScriptEnabled = true);
            settings.Defer(x => x.AreDefaultContextMenusEnabled = true);
        }

        public static void OnAppExit()
        {
            try
            {
                // This runs at exit, when no browser should still hold the profile, and any
                // failure is only logged so that shutdown is not blocked.
                Directory.DeleteIfExists(DetermineUserDataFolder(), recursive: true, force: true);
            }
            catch (Exception exception)
            {
                Log.Browser.Warn("Could not perform cleanup of WebView2 user data folder on exit", exception);
            }
        }

        private sealed partial class WebView2Settings
        {
            private readonly WebView2 webView2;
            /// <summary>
            /// This is set while the deferred settings are applied and is read by SyncState.
            /// </summary>
            private bool hasFailed;

            public WebView2Settings(WebView2 webView2)
            {
                this.webView2 = webView2;
            }
        }
    }
}
