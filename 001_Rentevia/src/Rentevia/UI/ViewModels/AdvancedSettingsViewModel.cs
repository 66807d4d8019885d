/*
 * Backs the advanced settings page: it mirrors the application, volume and user settings objects
 * into bindable properties, exposes commands for volume changes, and applies most volume changes
 * by unmounting and remounting the volume on a background task. OnSettingsChanged copies settings
 * into the view model by reflection, matching properties by name, and OnPropertyChanged copies
 * edits back the same way. A second handler, PropertyChangedMount, recomputes which mount options
 * may be edited whenever recycle bin, search or mount-manager state changes. Volume commands
 * funnel through Do, which runs an optional settings edit, remounts, then closes dialogs or
 * reports a failure.
 */
using Rentevia.Assets.Strings;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Dialogs are identified by AdvancedSettingsDialog values; some are opened directly through
    /// ShowDialog and others by passing the member name as a string to ShowDialogCommand.
    /// </summary>
    public class AdvancedSettingsViewModel : RenteviaBaseViewModelWithDialogs<AdvancedSettingsDialog>
    {
        /// <summary>
        /// Backing fields for the bindable properties below; each is written only through Set, so
        /// every change raises PropertyChanged and reaches both change handlers.
        /// </summary>
        private bool startWithWindows;
        private bool checkForUpdates;
        private bool advancedSettingsVisible;
        private bool canModifyMountForAllUsers;
        private bool canModifyMountAsFixed;
        private bool canModifyMountInMountManager;
        private bool canModifyToggleRecycleBin;
        private bool canModifyEnableWindowsSearch;
        private string label;
        private string driveLetter;
        private bool enableRecycleBin;
        private bool enableWindowsSearch;
        private bool mountAsFixedEnabled;
        private bool mountForAllUsersEnabled;
        private bool mountInMountManagerEnabled;
        private bool hideDotFilesAndFolders;
        private bool autoDetectRemovableDrives;
        private bool autoDetectNetworkDrives;

        #region Public Members

        /// <summary>
        /// Relay commands are created before the flags are computed; ChangeVolumeLabel and
        /// ChangeDriveLetter only execute when their string argument passes validation.
        /// </summary>
        public AdvancedSettingsViewModel()
        {
            this.ChangeVolumeLabelCommand = this.CreateRelayCommand<string>(this.ChangeVolumeLabel, this.CanChangeVolumeLabel);
            this.ChangeDriveLetterCommand = this.CreateRelayCommand<string>(this.ChangeDriveLetter, s => Path.IsValidDriveLetter(s));
            this.ModifyVolumeCommand = this.CreateRelayCommand(this.ModifyVolume);
            this.DeleteRecycleBinCommand = this.CreateRelayCommand(this.DeleteRecycleBin);
            this.ToggleRecycleBinCommand = this.CreateRelayCommand<bool>(this.ToggleRecycleBin);
            this.ToggleWindowsSearchCommand = this.CreateRelayCommand<bool>(this.ToggleWindowsSearch);
            this.OpenWindowsIndexingOptionsCommand = this.CreateRelayCommand(this.OpenWindowsIndexingOptions);
            this.ToggleRecycleBinCancelCommand = this.CreateRelayCommand(this.ToggleRecycleBinCancel);
            this.ToggleMoreSettingsCommand = this.CreateRelayCommand<bool>(this.ToggleMoreSettings);

            // These run while every backing field is still false, so for example
            // CanModifyToggleRecycleBin starts equal to VolumeSettings.CanEnableRecycleBin. The
            // recycle bin and search flags are computed only here, while PropertyChangedMount
            // later recomputes just the three mount flags.
            this.CanModifyToggleRecycleBin = this.CanToggleRecycleBin();
            this.CanModifyEnableWindowsSearch = this.CanChangeEnableWindowsSearch();
            this.CanModifyMountAsFixed = this.CanModifyMountAsFixedOption();
            this.CanModifyMountForAllUsers = this.CanModifyMountForAllUsersOption();
            this.CanModifyMountInMountManager = this.CanModifyMountInMountManagerOption();

            // PropertyChangedMount stays attached for the object's lifetime, unlike
            // OnPropertyChanged, which is attached and detached in OnSettingsChanged.
            this.PropertyChanged += this.PropertyChangedMount;
        }

        /// <summary>
        /// True only when the volume allows a recycle bin and it is not already enabled in this
        /// view model.
        /// </summary>
        private bool CanToggleRecycleBin()
        {
            return Settings.VolumeSettings.CanEnableRecycleBin && !this.EnableRecycleBin;
        }

        private bool CanChangeEnableWindowsSearch()
        {
            return Settings.VolumeSettings.CanEnableWindowsSearch && !this.EnableWindowsSearch;
        }

        /// <summary>
        /// Unlike the other two mount checks, this one consults no VolumeSettings capability; it is
        /// blocked by mount-manager mounting, the recycle bin or search being on.
        /// </summary>
        private bool CanModifyMountAsFixedOption()
        {
            return !this.MountInMountManagerEnabled && !this.EnableRecycleBin && !this.EnableWindowsSearch;
        }

        /// <summary>
        /// Example: with CanMountForAllUsers true and EnableRecycleBin set to true, this returns
        /// false until both the recycle bin and search are off again.
        /// </summary>
        private bool CanModifyMountForAllUsersOption()
        {
            return Settings.VolumeSettings.CanMountForAllUsers && !this.EnableRecycleBin && !this.EnableWindowsSearch;
        }

        private bool CanModifyMountInMountManagerOption()
        {
            return Settings.VolumeSettings.CanMountInMountManager && !this.EnableRecycleBin && !this.EnableWindowsSearch;
        }

        /// <summary>
        /// Opens the ChangeDriveLetter dialog; OnNavigatedTo uses it when navigation reports the
        /// drive letter is in use.
        /// </summary>
        public void ChangeVolumeNameDialog()
        {
            this.ShowDialog(AdvancedSettingsDialog.ChangeDriveLetter);
        }

        /// <summary>
        /// Runs inside Do, so the folders are deleted on the calling thread before the volume is
        /// remounted.
        /// </summary>
        private void DeleteRecycleBin()
        {
            this.Do(() =>
            {
                this.IsRunningTask = true;
                // The recycle bin root sits under the application's special settings directory.
                var recycleBinDirectory = Path.Combine(
                    Fenvivia.Common.IO.Directory.GetSpecialDirectory(SpecialFolder.RenteviaSettings),
                    SecStrings.FOLDER_RecycleBin_SettingsApp);

                // Each name from IOUtils.RecycleBinFilenames is joined to that root and removed
                // through Directory.DeleteIfExists, so names that do not exist are expected.
                foreach (var recycleBinFilename in IOUtils.RecycleBinFilenames.Select(file => Path.Combine(recycleBinDirectory, file)))
                {
                    Fenvivia.Common.IO.Directory.DeleteIfExists(recycleBinFilename, true, true);
                }
            });
        }

        /// <summary>
        /// Launches the Windows Indexing Options control panel applet through rundll32; because it
        /// goes through Do, it also remounts the volume and closes open dialogs.
        /// </summary>
        private void OpenWindowsIndexingOptions()
        {
            this.Do(() => Process.Start("rundll32.exe", "shell32.dll,Control_RunDLL srchadmin.dll"));
        }

        /// <summary>
        /// Changes no setting itself; it only opens the matching confirmation dialog, chosen by the
        /// enable flag.
        /// </summary>
        private void ToggleRecycleBin(bool enable)
        {
            this.ShowDialogCommand.Execute(enable ? nameof(AdvancedSettingsDialog.ConfirmEnableRecycleBin) : nameof(AdvancedSettingsDialog.ConfirmDisableRecycleBin));
        }

        private void ToggleWindowsSearch(bool enable)
        {
            this.ShowDialogCommand.Execute(enable ? nameof(AdvancedSettingsDialog.ConfirmEnableWindowsSearch) : nameof(AdvancedSettingsDialog.ConfirmDisableWindowsSearch));
        }

        /// <summary>
        /// Pushes a changed view model property into the first settings object, in the order
        /// application, volume, user, that has a public instance property of the same name; the
        /// return stops after one write, so a name shared by two settings objects updates only the
        /// earlier one.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var prop = this.GetType().GetProperty(e.PropertyName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.SetProperty);
            // The value is read back from this instance rather than taken from the event, so it is
            // whatever the property holds when the handler runs.
            var value = prop.GetValue(this, null);

            foreach (var config in new object[] { Settings.ApplicationSettings, Settings.VolumeSettings, Settings.UserSettings })
            {
                var targetConfigProp = config.GetType().GetProperty(e.PropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetProperty);
                if (targetConfigProp != null)
                {
                    targetConfigProp.SetValue(config, value, null);
                    return;
                }
            }
        }

        public bool StartWithWindows
        {
            get
            {
                return this.startWithWindows;
            }
            set
            {
                this.Set(() => this.StartWithWindows, ref this.startWithWindows, value);
            }
        }

        /// <summary>
        /// Computed on every read and not raised through PropertyChanged, so bindings see it only
        /// when they re-read it.
        /// </summary>
        public bool CanCheckForUpdates { get { return !Fenvivia.Common.Configuration.DisableAutomaticUpdates; } }

        public bool CheckForUpdates
        {
            get
            {
                return this.checkForUpdates;
            }
            set
            {
                this.Set(() => this.CheckForUpdates, ref this.checkForUpdates, value);
            }
        }

        public bool AdvancedSettingsVisible
        {
            get
            {
                return this.advancedSettingsVisible;
            }
            set
            {
                this.Set(() => this.AdvancedSettingsVisible, ref this.advancedSettingsVisible, value);
            }
        }

        public bool CanModifyMountForAllUsers
        {
            get { return this.canModifyMountForAllUsers; }
            set { this.Set(() => this.CanModifyMountForAllUsers, ref this.canModifyMountForAllUsers, value); }
        }

        public bool CanModifyMountAsFixed
        {
            get { return this.canModifyMountAsFixed; }
            set { this.Set(() => this.CanModifyMountAsFixed, ref this.canModifyMountAsFixed, value); }
        }

        public bool CanModifyMountInMountManager
        {
            get { return this.canModifyMountInMountManager; }
            set { this.Set(() => this.CanModifyMountInMountManager, ref this.canModifyMountInMountManager, value); }
        }

        public bool CanModifyToggleRecycleBin
        {
            get { return this.canModifyToggleRecycleBin; }
            set { this.Set(() => this.CanModifyToggleRecycleBin, ref this.canModifyToggleRecycleBin, value); }
        }

        public bool CanModifyEnableWindowsSearch
        {
            get { return this.canModifyEnableWindowsSearch; }
            set { this.Set(() => this.CanModifyEnableWindowsSearch, ref this.canModifyEnableWindowsSearch, value); }
        }

        public string Label
        {
            get { return this.label; }
            set { this.Set(() => this.Label, ref this.label, value); }
        }

        public string DriveLetter
        {
            get { return this.driveLetter; }
            set { this.Set(() => this.DriveLetter, ref this.driveLetter, value); }
        }

        public bool EnableRecycleBin
        {
            get { return this.enableRecycleBin; }
            set { this.Set(() => this.EnableRecycleBin, ref this.enableRecycleBin, value); }
        }

        public bool EnableWindowsSearch
        {
            get { return this.enableWindowsSearch; }
            set { this.Set(() => this.EnableWindowsSearch, ref this.enableWindowsSearch, value); }
        }

        public bool MountAsFixedEnabled
        {
            get { return this.mountAsFixedEnabled; }
            set { this.Set(() => this.MountAsFixedEnabled, ref this.mountAsFixedEnabled, value); }
        }

        public bool MountForAllUsersEnabled
        {
            get { return this.mountForAllUsersEnabled; }
            set { this.Set(() => this.MountForAllUsersEnabled, ref this.mountForAllUsersEnabled, value); }
        }

        public bool MountInMountManagerEnabled
        {
            get { return this.mountInMountManagerEnabled; }
            set { this.Set(() => this.MountInMountManagerEnabled, ref this.mountInMountManagerEnabled, value); }
        }

        public bool HideDotFilesAndFolders
        {
            get { return this.hideDotFilesAndFolders; }
            set { this.Set(() => this.HideDotFilesAndFolders, ref this.hideDotFilesAndFolders, value); }
        }

        public bool AutoDetectRemovableDrives
        {
            get { return this.autoDetectRemovableDrives; }
            set { this.Set(() => this.AutoDetectRemovableDrives, ref this.autoDetectRemovableDrives, value); }
        }

        public bool AutoDetectNetworkDrives
        {
            get { return this.autoDetectNetworkDrives; }
            set { this.Set(() => this.AutoDetectNetworkDrives, ref this.autoDetectNetworkDrives, value); }
        }

        /// <summary>
        /// Runs the caller's action first and then navigates back, so the action finishes before
        /// the page is left.
        /// </summary>
        public void Back(Action action)
        {
            action.Invoke();
            this.Back();
        }

        /// <summary>
        /// Perform an operation with remounting of the drive
        /// </summary>
        private async void Do(Action action)
        {
            // A fresh token source replaces any earlier one in the shared base property for each
            // operation.
            this.SharedCancellationTokenSource = new CancellationTokenSource();
            try
            {
                this.IsRunningTask = true;
                if (action != null)
                {
                    // A null action is allowed, which lets ModifyVolume remount without editing
                    // any setting; exceptions from the action fall into the same catch as remount
                    // failures.
                    action();
                }
                // The await resumes on the captured synchronization context, so the busy flag and
                // CloseDialogs run back on the caller's context after the remount.
                await DoRemounting(this.SharedCancellationTokenSource.Token);
                this.IsRunningTask = false;
                this.CloseDialogs();
            }
            catch (Exception exc)
            {
                // On any failure the busy flag is cleared and the dialogs stay open, with the
                // error reported through OnOperationFailed using the remount failure message.
                Log.UI.Error(exc);
                this.IsRunningTask = false;
                this.OnOperationFailed(new ErrorEventArgs(SecStrings.MSG_RemountingVolumeFailed, exc));
            }
        }

        /// <summary>
        /// Task.Factory.StartNew only honours the token before the work starts; once the
        /// unmount/mount pair is running, cancelling does not stop it.
        /// </summary>
        private async Task DoRemounting(CancellationToken token)
        {
            await Task.Factory.StartNew(this.DoRemounting, token);
        }

        /// <summary>
        /// OnPropertyChanged is detached while settings are copied in so that values read from the
        /// settings objects are not written straight back to them, and it is reattached afterwards.
        /// </summary>
        protected override void OnSettingsChanged(object sender)
        {
            this.PropertyChanged -= this.OnPropertyChanged;
            base.OnSettingsChanged(sender);
            // The three objects are applied in order, so if two expose a property with the same
            // name, the value from the later one (user over volume over application) is what the
            // view model keeps.
            this.ApplySettingsChange(Settings.ApplicationSettings);
            this.ApplySettingsChange(Settings.VolumeSettings);
            this.ApplySettingsChange(Settings.UserSettings);
            this.PropertyChanged += this.OnPropertyChanged;
        }

        /// <summary>
        /// Copies every public instance property of the given settings object into the view model
        /// property of the same name, skipping names the view model lacks; each assignment goes
        /// through Set and so triggers PropertyChangedMount.
        /// </summary>
        private void ApplySettingsChange(object settingsType)
        {
            var properties = settingsType.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetProperty);
            foreach (var prop in properties)
            {
                var localProp = this.GetType().GetProperty(prop.Name);
                if (localProp != null)
                {
                    localProp.SetValue(this, prop.GetValue(settingsType, null), null);
                }
            }
        }

        /// <summary>
        /// Example: null, "" or "   " fail the whitespace check, and any name containing a
        /// character rejected as a filename character also fails.
        /// </summary>
        internal bool CanChangeVolumeLabel(string s)
        {
            return !String.IsNullOrWhiteSpace(s) && !Fenvivia.Common.IO.Path.HasInvalidFilenameChars(s);
        }

        /// <summary>
        /// Base navigation handling always runs first; only SettingsNavigationArgs can request the
        /// drive letter dialog, and any other argument type ends the method there.
        /// </summary>
        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);
            var advancedSettingsNavArgs = args as SettingsNavigationArgs;
            if (advancedSettingsNavArgs == null)
            {
                return;
            }
            if (advancedSettingsNavArgs.ShowDriveletterInUseDialog)
            {
                this.ChangeVolumeNameDialog();
            }
        }

        #endregion

        #region Private Members

        #region Volume

        #region Commands

        /// <summary>
        /// Sets the view model label and also writes it straight to VolumeSettings, then Do
        /// remounts the volume so the new label takes effect.
        /// </summary>
        private void ChangeVolumeLabel(string label)
        {
            this.Do(() =>
            {
                this.Label = label;
                Settings.VolumeSettings.Label = this.Label;
            });
        }

        /// <summary>
        /// Same pattern as ChangeVolumeLabel: store the letter in both places, then remount through
        /// Do.
        /// </summary>
        private void ChangeDriveLetter(string letter)
        {
            this.Do(() =>
            {
                this.DriveLetter = letter;
                Settings.VolumeSettings.DriveLetter = this.DriveLetter;
            });
        }

        /// <summary>
        /// Remounts with the current settings and no edit.
        /// </summary>
        private void ModifyVolume()
        {
            this.Do(null);
        }

        #endregion

        /// <summary>
        /// Inverts the stored EnableRecycleBin value in VolumeSettings before navigating back,
        /// without going through Do, so no remount happens.
        /// </summary>
        private void ToggleRecycleBinCancel()
        {
            this.Back(() => Settings.VolumeSettings.EnableRecycleBin = !Settings.VolumeSettings.EnableRecycleBin);
        }

        #endregion

        #region Appearance

        #region Commands

        /// <summary>
        /// Writes only ApplicationSettings; the view model's AdvancedSettingsVisible property is
        /// not set here.
        /// </summary>
        private void ToggleMoreSettings(bool newValue)
        {
            Settings.ApplicationSettings.AdvancedSettingsVisible = newValue;
        }

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Command properties bound by the view; each is assigned once in the constructor.
        /// </summary>
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<string> ChangeVolumeLabelCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<string> ChangeDriveLetterCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand ModifyVolumeCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand ToggleRecycleBinCancelCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand OpenWindowsIndexingOptionsCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<bool> ToggleRecycleBinCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<bool> ToggleWindowsSearchCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand DeleteRecycleBinCommand { get; set; }
        public GalaSoft.MvvmLight.CommandWpf.RelayCommand<bool> ToggleMoreSettingsCommand { get; set; }

        /// <summary>
        /// Keeps the mount option flags consistent: a recycle bin or search change recomputes all
        /// three, while a mount-manager change can only affect the fixed-drive option, so just that
        /// one is recomputed.
        /// </summary>
        private void PropertyChangedMount(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(EnableRecycleBin))
            {
                this.CanModifyMountAsFixed = this.CanModifyMountAsFixedOption();
                this.CanModifyMountForAllUsers = this.CanModifyMountForAllUsersOption();
                this.CanModifyMountInMountManager = this.CanModifyMountInMountManagerOption();
            }

            if (args.PropertyName == nameof(EnableWindowsSearch))
            {
                this.CanModifyMountAsFixed = this.CanModifyMountAsFixedOption();
                this.CanModifyMountForAllUsers = this.CanModifyMountForAllUsersOption();
                this.CanModifyMountInMountManager = this.CanModifyMountInMountManagerOption();
            }

            if (args.PropertyName == nameof(MountInMountManagerEnabled))
            {
                this.CanModifyMountAsFixed = this.CanModifyMountAsFixedOption();
            }
        }

        /// <summary>
        /// Parameterless overload passed to Task.Factory.StartNew above; the volume is unmounted
        /// before it is mounted again, so the new settings are read on the fresh mount.
        /// </summary>
        private void DoRemounting()
        {
            LocationService.UnmountVolume();
            LocationService.MountVolume();
        }
    }
}
