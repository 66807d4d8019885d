/*
 * Builds the settings window's five child view models once, and chooses the sub-page index
 * whenever the window is navigated to. On each navigation it decides whether the account is local
 * from a non-blank local key file path. When the target is the Account sub-page of a local
 * account, it moves the index one step further.
 */
using Fenvivia.Common;

namespace Rentevia.UI.ViewModels
{
    public class SettingsWindowViewModel : ComposedRenteviaBaseViewModel
    {
        public SettingsWindowViewModel()
        {
            AdvancedSettingsViewModel = new AdvancedSettingsViewModel();
            RenteviaAccountSettingsViewModel = new RenteviaAccountSettingsViewModel(WPF.BCApp.ServicesHolder.Core);
            LocalAccountSettingsViewModel = new LocalAccountSettingsViewModel(WPF.BCApp.ServicesHolder.Core);
            SecuritySettingsViewModel = new SecuritySettingsViewModel();
            DesktopLocationSettingsViewModel = new DesktopLocationSettingsViewModel();

            RegisterOperationHandler();
        }

        public int CurrentSettingsSubPage
        {
            // Integer sub-page index for the view, taken from the SettingsNavigationArgs.SubPages
            // value.
            get => currentSettingsSubPage;
            set => Set(() => CurrentSettingsSubPage, ref currentSettingsSubPage, value);
        }

        public AdvancedSettingsViewModel AdvancedSettingsViewModel { get; private set; }
        public RenteviaAccountSettingsViewModel RenteviaAccountSettingsViewModel { get; private set; }
        public LocalAccountSettingsViewModel LocalAccountSettingsViewModel { get; private set; }
        public SecuritySettingsViewModel SecuritySettingsViewModel { get; private set; }
        public DesktopLocationSettingsViewModel DesktopLocationSettingsViewModel { get; private set; }

        public bool IsLocalAccount
        {
            get => isLocalAccount;
            set => Set(() => IsLocalAccount, ref isLocalAccount, value);
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            // Computed before the argument check, so the local-account flag is refreshed on every
            // navigation, even one without settings arguments.
            IsLocalAccount = !string.IsNullOrWhiteSpace(Settings.KeyServerSettings.LocalKeyFilePath);

            // Any other argument type leaves the current sub-page unchanged.
            if (!(args is SettingsNavigationArgs navArgs))
            {
                return;
            }

            var page = (int)navArgs.SubPage;
            // E.g. if Account were value 1, a local account would land on index 2, the slot right
            // after it.
            if (SettingsNavigationArgs.SubPages.Account == navArgs.SubPage && IsLocalAccount)
            {
                page++;
            }

            CurrentSettingsSubPage = page;
        }

        private bool isLocalAccount;
        private int currentSettingsSubPage;
    }
}
