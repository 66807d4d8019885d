/*
 * Backs a security settings page by mirroring protection, filename-encryption and volume options
 * from Settings into bindable properties and writing user edits back. OnSettingsChanged copies the
 * stored values in, and three setters write back only when their value differs from the stored
 * setting, so a refresh never writes the same value back. OnCurrentUserChanged reads policies and
 * the account type from CurrentUser. HandleFilenameEncryptionRestrictions forces the
 * filename-encryption toggle to match company policy and picks which SecurityDialog to show
 * through the base class's ShowDialog.
 */
using System;
using System.Reactive.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.UI.WPF;
using Fenvivia.Common;
using GalaSoft.MvvmLight.CommandWpf;

namespace Rentevia.UI.ViewModels
{
    public class SecuritySettingsViewModel : RenteviaBaseViewModelWithDialogs<SecurityDialog>
    {
        public SecuritySettingsViewModel()
        {
            DisablePasscodeCommand = CreateRelayCommand(DisablePasscode);
            NewPasscodeViewModel = new NewPasscodeViewModel();
            // SetPasscodeCommand is consumed as an observable; each emission switches the dialog
            // to SecurityDialog.NoDialog.
            NewPasscodeViewModel.SetPasscodeCommand.Subscribe(_ => ShowDialog(SecurityDialog.NoDialog));
            HandleFilenameEncryptionRestrictionsCommand = CreateRelayCommand(HandleFilenameEncryptionRestrictions);
            // UpgradeCommand runs NavigateBack, which opens the upgrade website and then closes
            // the dialogs.
            UpgradeCommand = CreateRelayCommand(NavigateBack);
        }

        public NewPasscodeViewModel NewPasscodeViewModel { get; }

        public bool CanUsePassphraseProtection
        {
            get { return canUsePassphraseProtection; }
            set { Set(() => CanUsePassphraseProtection, ref canUsePassphraseProtection, value); }
        }

        public bool IsPassphraseProtectionEnabled
        {
            get => passphraseProtectionEnabled;
            set
            {
                // After storing the value, the setter writes to ProtectionSettings only on a real
                // difference. When OnSettingsChanged assigns the value it has just read, the two
                // match and nothing is written.
                Set(() => IsPassphraseProtectionEnabled, ref passphraseProtectionEnabled, value);

                if (IsPassphraseProtectionEnabled != Settings.ProtectionSettings.IsPassphraseProtectionEnabled)
                {
                    Settings.ProtectionSettings.IsPassphraseProtectionEnabled = IsPassphraseProtectionEnabled;
                }
            }
        }

        public bool IsPasscodeProtectionEnabled
        {
            // Unlike the passphrase toggle, this setter never writes back; passcode changes go to
            // settings through DisablePasscode or the nested passcode view model.
            get { return passcodeProtectionEnabled; }
            set { Set(() => IsPasscodeProtectionEnabled, ref passcodeProtectionEnabled, value); }
        }

        public bool PasswordRememberForbidden
        {
            get { return passwordRememberForbidden; }
            private set { Set(() => PasswordRememberForbidden, ref passwordRememberForbidden, value); }
        }

        public bool FilenameEncryptionEnabled
        {
            get => filenameEncryptionEnabled;
            set
            {
                Set(() => FilenameEncryptionEnabled, ref filenameEncryptionEnabled, value);

                // Uses the same compare-then-write rule, against UserSettings.
                if (FilenameEncryptionEnabled != Settings.UserSettings.FilenameEncryptionEnabled)
                {
                    Settings.UserSettings.FilenameEncryptionEnabled = FilenameEncryptionEnabled;
                }
            }
        }

        public bool HideFilesAndFoldersWithUndecryptableNames
        {
            get => hideFilesAndFoldersWithUndecryptableNames;
            set
            {
                Set(() => HideFilesAndFoldersWithUndecryptableNames, ref hideFilesAndFoldersWithUndecryptableNames, value);

                // Uses the same compare-then-write rule, against VolumeSettings.
                if (HideFilesAndFoldersWithUndecryptableNames != Settings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames)
                {
                    Settings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames = HideFilesAndFoldersWithUndecryptableNames;
                }
            }
        }

        public bool IsFreeAccount
        {
            // In design mode this returns true whatever the field holds, so design-time data shows
            // the free-account state.
            get { return DesignData.IsInDesignMode || this.freeAccount; }
            set { Set(() => IsFreeAccount, ref freeAccount, value); }
        }

        private void NavigateBack()
        {
            Launcher.LaunchWebsite(Internals.Url_UpgradeToEnableFilenameEncryption);

            CloseDialogs();
        }

        public RelayCommand DisablePasscodeCommand { get; private set; }
        public RelayCommand HandleFilenameEncryptionRestrictionsCommand { get; private set; }
        public RelayCommand UpgradeCommand { get; private set; }

        protected override void OnSettingsChanged(object sender)
        {
            // Passphrase protection is offered only when the account is not SSO.
            CanUsePassphraseProtection = !Settings.ProtectionSettings.IsSSO;
            IsPassphraseProtectionEnabled = Settings.ProtectionSettings.IsPassphraseProtectionEnabled;
            IsPasscodeProtectionEnabled = Settings.ProtectionSettings.IsPasscodeProtectionEnabled;
            HideFilesAndFoldersWithUndecryptableNames = Settings.VolumeSettings.HideFilesAndFoldersWithUndecryptableNames;
            FilenameEncryptionEnabled = Settings.UserSettings.FilenameEncryptionEnabled;
        }

        protected override void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            // An invalidated context returns before the base handler runs, so the policy flag and
            // free-account flag keep their previous values.
            if (context.Invalidated)
            {
                return;
            }

            base.OnCurrentUserChanged(sender, context);

            // CurrentUser is read only after the base handler has run.
            PasswordRememberForbidden = CurrentUser.HasPolicy(PolicyKey.PasswordRememberForbidden);
            IsFreeAccount = CurrentUser.HasFreeAccount;
        }

        private void DisablePasscode()
        {
            // Writes straight to settings. The view model's own IsPasscodeProtectionEnabled is not
            // set here; it follows the setting when OnSettingsChanged runs.
            Settings.ProtectionSettings.Passcode = string.Empty;
            Settings.ProtectionSettings.IsPasscodeProtectionEnabled = false;
        }

        private void HandleFilenameEncryptionRestrictions()
        {
            var restricted = false;

            // if the company forbids filename encryption, then set it to false and show the restricted dialog
            if (CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionForbidden))
            {
                restricted = true;
                // Assigning through the property also writes the forced value to UserSettings when
                // it differs.
                FilenameEncryptionEnabled = false;
            }

            // if the company requires filename encryption, then set it to true and show the restricted dialog
            if (CurrentUser.HasPolicy(PolicyKey.FilenameEncryptionRequired))
            {
                // Required is checked after forbidden, so if both policies are present, encryption
                // ends up enabled.
                restricted = true;
                FilenameEncryptionEnabled = true;
            }
            
            // With neither policy present, no dialog is shown and the user's choice stands.
            if (!restricted)
            {
                return;
            }

            // if the user has no paid license, tell them to upgrade
            if (CurrentUser.HasFreeAccount)
            {
                ShowDialog(SecurityDialog.FilenameEncryptionRestrictedByLicense);
            }
            // if the user has a paid license but their company restricted the setting, tell them that
            else
            {
                ShowDialog(SecurityDialog.FilenameEncryptionRestrictedByCompany);
            }
        }

        private bool passcodeProtectionEnabled;
        private bool passphraseProtectionEnabled;
        private bool passwordRememberForbidden;
        private bool filenameEncryptionEnabled;
        private bool hideFilesAndFoldersWithUndecryptableNames;
        private bool freeAccount;
        private bool canUsePassphraseProtection;
    }
}
