/*
 * Presents account settings to the UI: the user's plan, whether they have an admin account, three
 * master-key state flags, an analytics opt-in, and commands for the master key and for signing
 * out. The plan, admin and master-key values are copied from the current user each time it
 * changes. The analytics flag reads and writes Settings directly and is re-announced whenever
 * settings change. Signing out takes two steps: one command opens a confirmation dialog and a
 * separate command performs the sign-out and exit.
 */
using System;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Fenvivia.UI.Assets.Strings;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Provides functionality to work with account properties.
    /// </summary>
    public class AccountSettingsViewModelBase : RenteviaBaseViewModelWithDialogs<AccountDialog>
    {
        private string plan;
        private bool hasAdminAccount;
        private bool isMasterKeyActive;
        private bool isMasterKeyInactive;
        private bool isMasterKeySet;

        protected readonly RenteviaCore Core;

        private readonly RelayCommand requestSignOutAndExitCommand;
        private readonly RelayCommand signOutAndExitCommand;
        private readonly RelayCommand<string> activateMasterKeyCommand;
        private readonly RelayCommand<string> deactivateMasterKeyCommand;

        protected AccountSettingsViewModelBase(RenteviaCore core)
        {
            Core = core;

            this.activateMasterKeyCommand = this.CreateRelayCommand<string>(async (a) =>
            {
                // The command argument a is passed on to EnableAdminMode, together with the c
                // value that AsyncDialogAction.Run hands to the lambda.
                await AsyncDialogAction.Run(this, (c) => Core.EnableAdminMode(a, c), SecStrings.MSG_UnlockingMasterKeyFailed);
            });

            this.deactivateMasterKeyCommand = this.CreateRelayCommand<string>(async (a) =>
            {
                // The string argument is ignored here, because DisableAdminMode takes no input.
                await AsyncDialogAction.Run(this, (c) => Core.DisableAdminMode(), SecStrings.MSG_LockingMasterKeyFailed);
            });

            // This only opens the confirmation dialog, and the actual sign-out is left to
            // SignOutAndExitCommand.
            this.requestSignOutAndExitCommand = this.CreateRelayCommand(() => this.ShowDialog(AccountDialog.ConfirmSignOut));
            this.signOutAndExitCommand = this.CreateRelayCommand(() => WPF.App.LegacyRenteviaApp.SignOutAndExit());
        }

        public bool IsAnalyticsEnabled
        {
            get => Settings.AnalyticsSettings.UserEnabled;

            set
            {
                // The guard skips a redundant write and a duplicate change notification when a
                // binding sets the value it already holds.
                if (value == Settings.AnalyticsSettings.UserEnabled)
                    return;

                Settings.AnalyticsSettings.UserEnabled = value;

                this.RaisePropertyChanged(() => IsAnalyticsEnabled);
            }
        }

        public string Plan
        {
            get => plan;
            private set {Set(() => Plan, ref plan, value);}
        }

        public bool HasAdminAccount
        {
            get => hasAdminAccount;
            private set {Set(() => HasAdminAccount, ref hasAdminAccount, value);}
        }

        public bool IsMasterKeyInactive
        {
            get
            {
                // In design mode the designer previews the key as set (IsMasterKeySet returns
                // true) but neither active nor inactive.
                if (DesignData.IsInDesignMode)
                    return false;
                
                return isMasterKeyInactive;
            }
            set { Set(() => IsMasterKeyInactive, ref isMasterKeyInactive, value); }
        }

        public bool IsMasterKeyActive
        {
            get
            {
                if (DesignData.IsInDesignMode)
                    return false;
                
                return isMasterKeyActive;
            }
            set { Set(() => IsMasterKeyActive, ref isMasterKeyActive, value); }
        }

        public bool IsMasterKeySet
        {
            get
            {
                if (DesignData.IsInDesignMode)
                    return true;
                
                return isMasterKeySet;
            }
            set { Set(() => IsMasterKeySet, ref isMasterKeySet, value); }
        }

        protected override void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            base.OnCurrentUserChanged(sender, context);

            // An invalidated context skips the refresh, so every property keeps its previous
            // value.
            if (context.Invalidated)
                return;

            var user = CurrentUser;

            // A null user is logged and likewise leaves the previous values in place.
            if (user is null)
            {
                Log.UI.Error(UIStrings.MSG_PropertyIsUnexpectedlyBackNull, context);
                return;
            }

            HasAdminAccount = user.HasAdminAccount;
            // IsMasterKeySet must be assigned first, because the next two lines read it. For
            // example, HasMasterKey true and IsMasterKeyEnabled false give Inactive true and
            // Active false. Without a master key, both flags are false.
            IsMasterKeySet = user.Organization.HasMasterKey;
            IsMasterKeyInactive = IsMasterKeySet && !user.IsMasterKeyEnabled;
            IsMasterKeyActive = IsMasterKeySet && user.IsMasterKeyEnabled;
            Plan = PlanHelper.DisplayName(user.Plan);
        }

        protected override void OnSettingsChanged(object sender)
        {
            base.OnSettingsChanged(sender);

            // Settings can change outside this class's setter, so bindings are told to re-read the
            // analytics flag.
            this.RaisePropertyChanged(() => IsAnalyticsEnabled);
        }

        public RelayCommand RequestSignOutAndExitCommand => requestSignOutAndExitCommand;

        public RelayCommand SignOutAndExitCommand => signOutAndExitCommand;
        
        public RelayCommand<string> ActivateMasterKeyCommand => activateMasterKeyCommand;

        public RelayCommand<string> DeactivateMasterKeyCommand => deactivateMasterKeyCommand;
    }
}
