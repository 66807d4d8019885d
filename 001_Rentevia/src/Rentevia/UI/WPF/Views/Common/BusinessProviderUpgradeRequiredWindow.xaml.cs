/*
 * Shows an upgrade-required dialog that names the provider, its plan and the affected location,
 * and offers two ways out. The constructor fills the title, subtitle and recovery text from format
 * strings and keeps the caller's close callback and the location. Upgrading opens the upgrade web
 * page, and deactivating navigates to settings to disable the stored location. Both buttons, and
 * any closing of the window, invoke the callback.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Rentevia.Assets.Strings;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop.Locations;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views.Common
{
    /// <summary>
    /// Interaction logic for BusinessProviderUpgradeRequiredWindow.xaml
    /// </summary>
    public partial class BusinessProviderUpgradeRequiredWindow : BaseDialogWindow
    {
        private readonly Action _close;
        private readonly IDesktopLocation _location;
        public BusinessProviderUpgradeRequiredWindow(string locationName, string providerName, IDesktopLocation location, Plan plan, Action close)
        {
            this.InitializeComponent();
            this._close = close;
            this._location = location;
            // Hooking Closing makes the callback also run when the window is closed by some means
            // other than the two buttons.
            this.Closing += UpgradeNeededWindowOnClosing;
            this.LabTitle.Text = SecStrings.LAB_UpgradeRequired;
            this.TxtSubtitle.Text = string.Format(SecStrings.TEXT_LicenseViolationDialogDescription, providerName, PlanHelper.DisplayName(plan));
            this.TxtRecoverySuggestion.Text = String.Format(SecStrings.TEXT_LicenseViolationDialogRecoverySuggestion, locationName);
            this.SetCustomTitleBar(MainGrid, XYZTitleBarBorder, ResizeMode.NoResize);
        }

        private void UpgradeClicked(object sender, RoutedEventArgs e)
        {
            Fenvivia.Common.Launcher.LaunchWebsite(Internals.Url_UpgradeToBusiness);
            this._close();
        }

        private void DeactivateServiceClicked(object sender, RoutedEventArgs e)
        {
            // The location passed to the constructor is the one the settings navigation is asked
            // to disable.
            App.LegacyRenteviaApp.Navigate(this, SettingsNavigationArgs.DisableLocation(this._location));
            this._close();
        }

        private void UpgradeNeededWindowOnClosing(object sender, CancelEventArgs e)
        {
            this._close();
        }

    }
}
