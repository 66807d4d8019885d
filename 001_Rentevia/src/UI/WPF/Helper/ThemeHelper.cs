/*
 * Chooses the icon resource dictionary from the Windows app theme and high-contrast setting, and
 * swaps it when those settings change. Configure must run first: it stores the Application used by
 * every later step, applies the theme once, then starts WMI registry watchers whose events apply
 * it again. All state is held in two static fields, so a second Configure call replaces the stored
 * Application. Each pass through SetAppTheme updates currentAppTheme before it swaps resources.
 */
using System;
using System.Globalization;
using System.Management;
using System.Security.Principal;
using System.Windows;
using Microsoft.Win32;
using Fenvivia.Common.Logging;

namespace UI.WPF.Helper
{ 
    public class ThemeHelper
    {
        private static Application app;
        private static ThemeMode currentAppTheme;

        public static void Configure(Application app)
        {
            ThemeHelper.app = app;

            SetAppTheme();
            NotifyIcons();
        }

        private static ThemeMode GetCurrentAppTheme()
        {
            const string keyName  = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
            const string valueKey = @"AppsUseLightTheme";

            using (var key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                var value = key?.GetValue(valueKey);
                // A missing key or value counts as Light; otherwise a value above 0 is Light and 0
                // is Dark. A value that is not an int makes the cast throw, and SetAppTheme
                // catches it.
                return value == null ? ThemeMode.Light : ((int)value > 0 ? ThemeMode.Light : ThemeMode.Dark);
            }
        }

        private static bool IsHighContrastModeEnabled()
        {
            const string keyName = @"Control Panel\Accessibility\HighContrast";
            const string valueKey = @"Flags";

            using (var key = Registry.CurrentUser.OpenSubKey(keyName))
            {
                var value = key?.GetValue(valueKey);
                // The lowest bit of the Flags value marks high contrast as enabled.
                return value != null && (Convert.ToInt32(value, CultureInfo.InvariantCulture) & 1) == 1;
            }
        }

        private static void SetAppTheme()
        {
            try
            {
                currentAppTheme = GetCurrentAppTheme();
                // Example: Dark mode with high contrast gives
                // Icons/Light/HighContrast/BcIconResources.xaml, and Light mode without it gives
                // Icons/BcIconResources.xaml.
                var baseFolder = currentAppTheme == ThemeMode.Dark ? "Light/" : string.Empty;
                var hcFolder = IsHighContrastModeEnabled() ? "HighContrast/" : string.Empty;
                var path = "Icons/" + baseFolder + hcFolder + "BcIconResources.xaml";
                var source = new Uri(path, UriKind.Relative);
                // Invoke moves the swap onto the UI thread because watcher events arrive on other
                // threads. It expects MergedDictionaries to hold at least one entry; an empty list
                // throws into the catch below.
                app.Dispatcher.Invoke(() => { app.Resources.MergedDictionaries[0].Source = source; });
            }
            catch (Exception e)
            {
                Log.UI.Error("Failed to initialize app theme. Defaulting to light", e);
            }
        }

        private static void NotifyIcons()
        {
            try
            {
                var identity = WindowsIdentity.GetCurrent();
                // WMI registry events are queried under HKEY_USERS with the current user's SID,
                // and each backslash is doubled to escape it inside the WQL string literal.
                var registerQuery = string.Format(CultureInfo.InvariantCulture, @"SELECT * FROM RegistryKeyChangeEvent WHERE Hive = 'HKEY_USERS' AND KeyPath = '{0}\\{1}'", identity.User.Value, @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize".Replace(@"\", @"\\"), @"AppsUseLightTheme");
                var lightQuery = string.Format(CultureInfo.InvariantCulture, @"SELECT * FROM RegistryKeyChangeEvent WHERE Hive = 'HKEY_USERS' AND KeyPath = '{0}\\{1}'", identity.User.Value, @"Control Panel\Accessibility\HighContrast".Replace(@"\", @"\\"), @"Flags");
                var hcQuery    = string.Format(CultureInfo.InvariantCulture, @"SELECT * FROM RegistryKeyChangeEvent WHERE Hive = 'HKEY_USERS' AND KeyPath = '{0}\\{1}'", identity.User.Value, @"Control Panel\Accessibility\HighContrast".Replace(@"\", @"\\"), @"Flags");

                var registerWatcher = new ManagementEventWatcher(registerQuery);
                // Applies the theme again only when the mode really changed, since any change in
                // the watched key can raise the event.
                registerWatcher.EventArrived += (s, e) =>
                {
                    if (GetCurrentAppTheme() != currentAppTheme) { SetAppTheme(); }
                };
                registerWatcher.Start();

                var lightWatcher = new ManagementEventWatcher(lightQuery);
                // This and the next handler apply the theme unconditionally, because the
                // high-contrast state is not cached for comparison.
                lightWatcher.EventArrived += (s, e) =>
                {
                    SetAppTheme();
                };
                lightWatcher.Start();

                var hcWatcher = new ManagementEventWatcher(hcQuery);
                hcWatcher.EventArrived += (s, e) =>
                {
                    SetAppTheme();
                };
                hcWatcher.Start();
            }
            catch (Exception e)
            {
                Log.UI.Error("Failed to initialize app theme. Defaulting to light", e);
            }
        }

        /// <summary>
        /// These enum values are mapped from the registry value by GetCurrentAppTheme and are not
        /// the raw registry data.
        /// </summary>
        private enum ThemeMode
        {
            Dark = 0,
            Light = 1
        }
    }
}
