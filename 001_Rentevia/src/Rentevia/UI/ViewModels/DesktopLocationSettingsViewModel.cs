/*
 * Backs the desktop-location settings page: it keeps an observable list of per-location view
 * models in step with the shared DesktopLocationManager and exposes commands to add, remove,
 * enable or disable all, remount and upgrade. OnNavigatedTo first handles any request carried by
 * the navigation arguments, then rebuilds the list and subscribes to the manager's LocationChanged
 * event, which OnNavigatedFrom drops again. Manager events flow through ManagerLocationChanged,
 * which shows a message and applies the change to the list on the UI thread. Each child view
 * model's restriction, success and error events are wired to this class so upgrade dialogs and
 * messages come from one place. IsEnablingAllowed compares the enabled count with the current
 * user's MaxLocations and is re-raised after every change.
 */
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Rentevia.Assets;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Rentevia.UI.ViewModels
{
    public class DesktopLocationSettingsViewModel
    : RenteviaBaseViewModelWithDialogs<DesktopLocationDialog>
    {
        private bool isUpgradePossible;
        private bool isNoLocationDefined;
        private bool allEnabled;
        private bool canToggleAll;
        /// <summary>
        /// Holds one DesktopLocationViewModel per stored location, and at most one per location,
        /// because the add path skips locations already present.
        /// </summary>
        private ObservableCollection<DesktopLocationViewModel> locations;
        private RelayCommand<DesktopLocationViewModel> removeLocationCommand;

        public DesktopLocationSettingsViewModel()
        {
            AddLocationCommand = base.CreateRelayCommand<string>(AddLocation);
            // Only the remove command gets a can-execute predicate, so the view can disable
            // removal per row through CanRemoveLocation.
            RemoveLocationCommand = base.CreateRelayCommand<DesktopLocationViewModel>(RemoveLocation, CanRemoveLocation);
            RemountVolumeCommand = base.CreateRelayCommand(RemountVolume);
            UpgradeCommand = base.CreateRelayCommand(Upgrade);
            ToggleAllCommand = base.CreateRelayCommand<bool>(ToggleAll);
            Locations = new ObservableCollection<DesktopLocationViewModel>();
        }

        /// <summary>
        /// removes or adds all locations
        /// </summary>
        private async void ToggleAll(bool enable)
        {
            // Being async void, this wrapper lets the command fire and forget. ToggleLocations
            // catches its own exceptions, so none escape here.
            await ToggleLocations(enable);
        }

        /// <summary>
        /// Runs on a worker thread from RemountVolume. The volume is unmounted before it is
        /// mounted, so a remount always goes through both steps in that order.
        /// </summary>
        private void ToggleAllIntern()
        {
            LocationService.UnmountVolume();
            LocationService.MountVolume();
        }

        /// <summary>
        /// helper method to toggle all locations (add or remove)
        /// </summary>
        private async Task ToggleLocations(bool enable)
        {
            try
            {
                IsRunningTask = true;
                // The loop runs off the UI thread. Only locations whose Enabled flag differs from
                // the target are touched, so toggling to true while two of five are already
                // enabled calls Enable on the other three only.
                await Task.Run(() =>
                {
                    foreach (var viewModel in this.Locations.Where(loc => loc.DesktopLocation.Enabled != enable))
                    {
                        if (enable)
                        {
                            try
                            {
                                viewModel.DesktopLocation.Enable();
                            }
                            catch (Exception ex)
                            {
                                // A failed Enable is logged and skipped so the remaining locations
                                // are still tried.
                                Log.Settings.Error($"Enabling the locations failed.", ex);

                                continue;
                            }
                        }
                        else
                        {
                            // Disable has no inner catch. An exception here ends the loop, is
                            // rethrown by the await and reaches the outer catch, which resets
                            // IsRunningTask and reports the message through OnOperationFailed.
                            viewModel.DesktopLocation.Disable();
                        }
                    }
                });
                IsRunningTask = false;
            }
            catch (Exception ex)
            {
                IsRunningTask = false;
                OnOperationFailed(new ErrorEventArgs(ex.Message));
            }
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            // Mirrors the subscription made in OnNavigatedTo so the manager stops calling into
            // this page once it is left.
            DesktopLocationManager.Instance.LocationChanged -= this.ManagerLocationChanged;
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            // Only settings navigation carries a request. Any other argument type skips the
            // request handling below but still fills Locations and hooks the event.
            var navigationArgs = args as SettingsNavigationArgs;

            // handle different kinds on navigations when they arrive
            if (navigationArgs?.RemountRequiredEventArgs != null)
            {
                // The request branches are exclusive: a remount request wins over a custom path,
                // and a custom path wins over a location to disable.
                ShowRemountWarningDialog(navigationArgs.RemountRequiredEventArgs);
            }
            else if (navigationArgs?.CustomLocationPath != null)
            {
                this.AddLocation(navigationArgs.CustomLocationPath);
            }
            else if (navigationArgs?.LocationToDisable != null)
            {
                var location = navigationArgs.LocationToDisable;
                // The location is disabled only if the manager still lists it as valid. Otherwise
                // nothing happens and no message is shown.
                if (DesktopLocationManager.Instance.ValidDesktopLocations.Contains(location))
                {
                    location.Disable();
                    this.DefaultSuccessHandler(string.Format(Assets.Strings.SecStrings.MSG_XDisabled, location.DisplayName));
                }
            }

            // query all saved locations and keep them all
            var viewModels = DesktopLocationManager.Instance.StoredDesktopLocations.Select(CreateDesktopLocationViewModel);

            // Clearing and refilling on every visit rebuilds the list from the manager's stored
            // locations, sorted by display name, instead of keeping rows from an earlier visit.
            Locations.Clear();
            foreach (DesktopLocationViewModel viewModel in viewModels.OrderBy(l => l.DesktopLocation.DisplayName))
                Locations.Add(viewModel);

            // Removing before adding keeps exactly one subscription, even when OnNavigatedTo runs
            // twice without OnNavigatedFrom in between.
            DesktopLocationManager.Instance.LocationChanged -= this.ManagerLocationChanged;
            DesktopLocationManager.Instance.LocationChanged += this.ManagerLocationChanged;

            IsNoLocationDefined = !DesktopLocationManager.Instance.StoredDesktopLocations.Any();
        }

        /// <summary>
        /// Data binding
        /// </summary>
        public ObservableCollection<DesktopLocationViewModel> Locations
        {
            get => this.locations;
            private set { this.locations = value; }
        }

        public RelayCommand<DesktopLocationViewModel> RemoveLocationCommand
        {
            get => this.removeLocationCommand;
            private set { this.removeLocationCommand = value; }
        }

        public bool IsUpgradePossible
        {
            get => this.isUpgradePossible;
            set => this.Set(() => this.IsUpgradePossible, ref this.isUpgradePossible, value);
        }

        public bool IsNoLocationDefined
        {
            get => this.isNoLocationDefined;
            set => this.Set(() => this.IsNoLocationDefined, ref this.isNoLocationDefined, value);
        }

        public bool CanToggleAll
        {
            get => this.canToggleAll;
            set => this.Set(() => this.CanToggleAll, ref this.canToggleAll, value);
        }

        public bool AllEnabled
        {
            get => this.allEnabled;
            set => this.Set(() => this.AllEnabled, ref this.allEnabled, value);
        }

        /// <summary>
        /// shows the warning dialog when required
        /// </summary>
        public void ShowRemountWarningDialog(LocationChangedEventArgs remountRequiredEventArgs)
        {
            // While a toggle or remount is running, a remount request is dropped rather than
            // routed through ManagerLocationChanged.
            if (this.IsRunningTask)
            {
                return;
            }

            ManagerLocationChanged(this, remountRequiredEventArgs);
        }

        /// <summary>
        /// adds a new desktop location
        /// </summary>
        /// <param name="path">user defined path</param>
        public void AddLocation(string path)
        {
            try
            {
                // The limit is read once, so the check and the value passed to the manager come
                // from the same read. When the manager call is reached the value is true.
                var isEnablingAllowed = this.IsEnablingAllowed;

                if (!isEnablingAllowed)
                {
                    // Free accounts get the Upgrade dialog and other accounts get UpgradePremium.
                    // The same choice is made in DesktopLocationViewModel_RestrictedEnabling.
                    this.ShowDialog(this.CurrentUser.HasFreeAccount ? DesktopLocationDialog.Upgrade : DesktopLocationDialog.UpgradePremium);
                    return;
                }

                // The list itself is not touched here. The new row appears when the manager raises
                // LocationChanged with the Added verb.
                DesktopLocationManager.Instance.AddCustomDesktopLocation(path, isEnablingAllowed);
            }
            catch (Exception ex)
            {
                this.DefaultExceptionHandler(Assets.Strings.SecStrings.MSG_FolderUnableToAddAsLocation, ex);
            }
        }

        private bool CanRemoveLocation(DesktopLocationViewModel viewModel)
        {
            // default for bool is false, so a null row and a required location both cannot be
            // removed.
            if (viewModel == null)
                return default;

            if (viewModel.DesktopLocation.Required)
                return default;

            // Rules in order: a non-provider location can be removed; a provider whose cached path
            // no longer exists can be removed; a removable or network drive can be removed only
            // while auto-detection for that drive type is off; any other provider cannot. Example:
            // a network drive with an existing path and AutoDetectNetworkDrives on yields false.
            if (!viewModel.DesktopLocation.IsProvider)
                return true;

            if (!viewModel.DesktopLocation.CachedPathExists)
                return true;

            if (viewModel.DesktopLocation.Provider is RemovableDriveProviderLoader)
            {
                return !DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectRemovableDrives;
            }

            if (viewModel.DesktopLocation.Provider is NetworkDriveProviderLoader)
            {
                return !DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectNetworkDrives;
            }

            return false;
        }

        /// <summary>
        /// removes a specific desktop location.
        /// </summary>
        private void RemoveLocation(DesktopLocationViewModel viewModel)
        {
            try
            {
                // Decides whether the manager should also drop the location from the drive
                // mounter. Example: a removable-drive provider with an existing cached path starts
                // as false and turns true only when AutoDetectRemovableDrives is off.
                var removeFromDriveMounter = !viewModel.DesktopLocation.IsProvider || !viewModel.DesktopLocation.CachedPathExists;

                if (!DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectNetworkDrives && viewModel.DesktopLocation.Provider is NetworkDriveProviderLoader)
                {
                    removeFromDriveMounter = true;
                }
                if (!DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectRemovableDrives && viewModel.DesktopLocation.Provider is RemovableDriveProviderLoader)
                {
                    removeFromDriveMounter = true;
                }
                // As with adding, the row leaves Locations only when the manager reports Removed
                // through LocationChanged.
                DesktopLocationManager.Instance.RemoveDesktopLocation(viewModel.DesktopLocation, removeFromDriveMounter);
            }
            catch (Exception ex)
            {
                this.DefaultExceptionHandler(string.Format(Assets.Strings.SecStrings.MSG_RemovingXFailed, viewModel.DesktopLocation.DisplayName), ex);
            }
        }

        /// <summary>
        /// unmounts the volumes and mounts them again
        /// </summary>
        private async void RemountVolume()
        {
            try
            {
                // A fresh token source replaces the shared one on each remount. A token passed to
                // StartNew only stops the task from starting if it is cancelled first; it does not
                // interrupt ToggleAllIntern once it is running.
                SharedCancellationTokenSource = new CancellationTokenSource();
                IsRunningTask = true;
                await Task.Factory.StartNew(ToggleAllIntern, SharedCancellationTokenSource.Token);
                IsRunningTask = false;
                // Dialogs close only after the remount succeeded. On failure they stay open and
                // the error is reported.
                CloseDialogs();
            }
            catch (Exception ex)
            {
                IsRunningTask = false;
                OnOperationFailed(new ErrorEventArgs(ex.Message));
            }
        }

        /// <summary>
        /// opens the website to upgrade the user account
        /// </summary>
        private void Upgrade()
        {
            Launcher.LaunchWebsite(Assets.Strings.Internals.Url_UpgradeToEnableMoreRootFolders);
        }

        protected override void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            base.OnCurrentUserChanged(sender, context);

            // When the user is invalidated, the rows are cleared and the account-dependent
            // properties are not updated.
            if (context.Invalidated)
            {
                Locations.Clear();
                return;
            }

            // IsEnablingAllowed depends on CurrentUser.MaxLocations, so it is re-raised whenever
            // the user changes.
            IsUpgradePossible = CurrentUser.HasFreeAccount;

            RaisePropertyChanged(() => this.IsEnablingAllowed);
        }

        /// <summary>
        /// With the Conditional attributes, calls to this method are compiled only in builds that
        /// define DEBUG or TESTBUILD.
        /// </summary>
        [System.Diagnostics.Conditional("TESTBUILD"),System.Diagnostics.Conditional("DEBUG")]
        private void UpdateToggleSwitch()
        {
            // The toggle is usable only with at least one row and no more rows than the user's
            // limit. Example: MaxLocations 3 with 4 rows gives false. A null CurrentUser also
            // gives false, because a lifted comparison with null is false.
            CanToggleAll = this.Locations.Any() && CurrentUser?.MaxLocations >= Locations.Count;
            AllEnabled = Locations.All(v => v.DesktopLocation.Enabled);
        }

        private void DesktopLocationViewModel_RestrictedEnabling(object sender, EventArgs e)
        {
            ShowDialog(this.CurrentUser.HasFreeAccount ? DesktopLocationDialog.Upgrade : DesktopLocationDialog.UpgradePremium);
        }

        /// <summary>
        /// shows error message if it gets info about it
        /// </summary>
        private void DesktopLocationViewModel_ErrorMessages(object sender, ErrorEventArgs e) => DefaultExceptionHandler(e);

        /// <summary>
        /// shows success message if it gets info about it
        /// </summary>
        private void DesktopLocationViewModel_SuccessMessages(object sender, SuccessEventArgs e) => DefaultSuccessHandler(e);

        /// <summary>
        /// shows a success/error message when a location was changed
        /// </summary>
        private void ManagerLocationChanged(object sender, LocationChangedEventArgs e)
        {
            // Added and Removed change the collection, so those steps are queued to the UI thread
            // while the message is shown at once. Enable and disable verbs only refresh
            // IsEnablingAllowed. Any other verb throws.
            if (e.Verb == LocationChangedVerb.Removed)
            {
                DefaultSuccessHandler(string.Format(Assets.Strings.SecStrings.MSG_SuccessfullyRemovedX, e.Location.DisplayName + " (" + e.Location.Path + ")"));
                DispatcherHelper.CheckBeginInvokeOnUI(() => RemoveLocation(e.Location));
            }
            else if (e.Verb == LocationChangedVerb.Added)
            {
                DefaultSuccessHandler(string.Format(Assets.Strings.SecStrings.MSG_SuccessfullyAddedNewLocationX, e.Location.DisplayName + " (" + e.Location.Path + ")"));
                DispatcherHelper.CheckBeginInvokeOnUI(() => AddLocation(e.Location));
            }
            else if (e.Verb == LocationChangedVerb.Disabled || e.Verb == LocationChangedVerb.Enabled || e.Verb == LocationChangedVerb.AutoDisabled || e.Verb == LocationChangedVerb.AutoEnabled)
            {
                this.RaisePropertyChanged(() => this.IsEnablingAllowed);
            }
            else
                throw new ArgumentException("Wrong verb");

            // propagating the change down to the viewmodels
            foreach (var viewModel in this.Locations)
                viewModel.RaisePropertyChanged("DesktopLocation");

            // Any verb that requires a remount, including Added and Removed, ends with the remount
            // warning dialog.
            if (e.RequiresVolumeRemount)
                ShowDialog(DesktopLocationDialog.RemountWarning);
        }

        /// <summary>
        /// removes the given location, making the VM removal consistent
        /// </summary>
        private void RemoveLocation(IDesktopLocation location)
        {
            try
            {
                // Rows are matched to the location with ==. SingleOrDefault throws if two rows
                // match, and the finally block still refreshes the state.
                var viewModel = this.Locations.SingleOrDefault(vm => vm.DesktopLocation == location);
                if (viewModel == null)
                {
                    // A location that has no row is logged and left alone, but the finally block
                    // still runs.
                    Log.Settings.Error("Tried to remove {location} from {this.Locations}, but not found.", (location, this.Locations));
                    return;
                }

                this.Locations.Remove(viewModel);
                // Unhooking the three handlers mirrors AddLocation and
                // CreateDesktopLocationViewModel, so a removed row no longer raises dialogs or
                // messages here.
                viewModel.RestrictedEnabling -= this.DesktopLocationViewModel_RestrictedEnabling;
                viewModel.SuccessMessages -= this.DesktopLocationViewModel_SuccessMessages;
                viewModel.ErrorMessages -= this.DesktopLocationViewModel_ErrorMessages;
            }
            finally
            {
                this.RaisePropertyChanged(() => this.IsEnablingAllowed);
                // IsNoLocationDefined is taken from the manager's stored locations, not from the
                // row count.
                this.IsNoLocationDefined = !DesktopLocationManager.Instance.StoredDesktopLocations.Any();
            }
        }

        /// <summary>
        /// adds the given location, making the VM addition consistent
        /// </summary>
        private void AddLocation(IDesktopLocation location)
        {
            // Skipping a location that already has a row keeps the list free of duplicates when
            // Added arrives for a location loaded in OnNavigatedTo.
            if (this.Locations.Any(vm => vm.DesktopLocation == location))
                return;

            var viewModel = new DesktopLocationViewModel(location, this);
            this.Locations.Add(viewModel);
            viewModel.RestrictedEnabling += this.DesktopLocationViewModel_RestrictedEnabling;
            viewModel.SuccessMessages += this.DesktopLocationViewModel_SuccessMessages;
            viewModel.ErrorMessages += this.DesktopLocationViewModel_ErrorMessages;

            this.RaisePropertyChanged(() => this.IsEnablingAllowed);
            this.IsNoLocationDefined = !DesktopLocationManager.Instance.StoredDesktopLocations.Any();
        }

        public bool IsEnablingAllowed
        {
            get
            {
                // The designer gets true without touching the manager or CurrentUser.
                if (DesignData.IsInDesignMode)
                    return true;

                var countEnabledLocations = DesktopLocationManager.Instance.StoredDesktopLocations.Count(loc => loc.Enabled);
                // Enabling stays allowed while the enabled count is below the limit. Example:
                // MaxLocations 3 with 2 enabled gives true, and with 3 enabled gives false.
                return countEnabledLocations < CurrentUser.MaxLocations;
            }
        }

        private RelayCommand<string> addLocationCommand;
        public RelayCommand<string> AddLocationCommand
        {
            get => this.addLocationCommand;
            private set { this.addLocationCommand = value; }
        }

        private RelayCommand upgradeCommand;
        public RelayCommand UpgradeCommand
        {
            get => this.upgradeCommand;
            private set { this.upgradeCommand = value; }
        }

        private RelayCommand<bool> toggleAllCommand;
        public RelayCommand<bool> ToggleAllCommand
        {
            get => this.toggleAllCommand;
            private set { this.toggleAllCommand = value; }
        }

        private RelayCommand remountVolumeCommand;
        public RelayCommand RemountVolumeCommand
        {
            get => this.remountVolumeCommand;
            private set { this.remountVolumeCommand = value; }
        }

        /// <summary>
        /// creates the view model for a stored location and hooks up its events
        /// </summary>
        private DesktopLocationViewModel CreateDesktopLocationViewModel(IDesktopLocation location)
        {
            var viewModel = new DesktopLocationViewModel(location, this);
            // Each handler is removed before it is added, which keeps at most one subscription of
            // each on the new row. RemoveLocation undoes these subscriptions.
            viewModel.RestrictedEnabling -= this.DesktopLocationViewModel_RestrictedEnabling;
            viewModel.RestrictedEnabling += this.DesktopLocationViewModel_RestrictedEnabling;
            viewModel.ErrorMessages -= this.DesktopLocationViewModel_ErrorMessages;
            viewModel.ErrorMessages += this.DesktopLocationViewModel_ErrorMessages;
            viewModel.SuccessMessages -= this.DesktopLocationViewModel_SuccessMessages;
            viewModel.SuccessMessages += this.DesktopLocationViewModel_SuccessMessages;
            return viewModel;
        }
    }
}
