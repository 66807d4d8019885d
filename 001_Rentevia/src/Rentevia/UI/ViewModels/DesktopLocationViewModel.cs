/*
 * Presents one desktop location in a settings list. It mirrors the location's enabled state,
 * splits the location's path into a prefix and a last segment for display, and exposes commands to
 * link or unlink a mobile location and to connect a network path. The constructor reads the
 * location once to set both enabled flags, the icon and the path parts. It also subscribes to the
 * location's changes so that an authentication failure clears Linking. Setting Enabled applies
 * whitelist, required and Teams-binding rules before writing back, and problems reach the view
 * through the ErrorMessages event.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Rentevia.Assets.Strings;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.Helper;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.UI.ViewModels
{
    public class DesktopLocationViewModel : RenteviaBaseViewModel
    {
        /// <summary>
        /// The enabled state after the rules in the Enabled setter have run; this value is written
        /// back to the location.
        /// </summary>
        private bool isActuallyEnabled;

        /// <summary>
        /// Backs IsPseudoEnabled. After construction it is only ever cleared; enabling is handed to
        /// the RestrictedEnabling handler instead.
        /// </summary>
        private bool isPseudoEnabled;

        /// <summary>
        /// Cleared by the Enabled setter. While true, RequiresUncConnect and the connect command's
        /// can-execute check are both false.
        /// </summary>
        private bool isLoadingPath;

        /// <summary>
        /// Supplies IsEnablingAllowed, which can veto enabling when a bound Teams location is
        /// enabled as well.
        /// </summary>
        private readonly DesktopLocationSettingsViewModel locationSettingsViewModel;

        private RelayCommand<DesktopLocation> linkCommand;
        private RelayCommand<DesktopLocation> unlinkCommand;
        private RelayCommand<IDesktopLocation> connectToUncCommand;

        private bool linking;

        private IDesktopLocation desktopLocation;

        private string iconPath;

        public DesktopLocationViewModel(IDesktopLocation desktopLocation, DesktopLocationSettingsViewModel locationSettingsViewModel)
        {
            this.locationSettingsViewModel = locationSettingsViewModel;
            DesktopLocation = desktopLocation;
            isPseudoEnabled = desktopLocation.Enabled;
            isActuallyEnabled = desktopLocation.Enabled;

            // Link and unlink exclude each other by whether MobileLocationId is blank, and both
            // are blocked while Linking is true. The connect check runs on the command parameter,
            // not on this view model's own location.
            this.LinkCommand = this.CreateRelayCommand<DesktopLocation>(this.Link, l => !this.Linking && l != null && l.IsProvider && string.IsNullOrWhiteSpace(l.MobileLocationId));
            this.UnlinkCommand = this.CreateRelayCommand<DesktopLocation>(this.Unlink, l => !this.Linking && l != null && l.IsProvider && !string.IsNullOrWhiteSpace(l.MobileLocationId));
            this.ConnectToUncCommand = this.CreateRelayCommand<IDesktopLocation>(this.ConnectToUnc, l => ConnectToUncAvailable(l) && !this.IsLoadingPath);

            // Any property change on a location that reports an authentication failure resets
            // Linking, so the link commands' Linking check passes again.
            desktopLocation.PropertyChanged += (sender, args) =>
            {
                if (desktopLocation.HasAuthFailure)
                {
                    this.Linking = false;
                }
            };

            IconPath = LocationIconUtils.GetIconPath(DesktopLocation);

            // This is an exact type match, so a subclass of the Teams loader takes the else
            // branch. For Teams, the SharePoint path is split into its directory plus a trailing
            // separator and its last segment. If resolving that path throws a Teams exception, the
            // error is logged and both parts stay null.
            if (DesktopLocation.Provider?.GetType() == typeof(MicrosoftTeamsProviderLoader))
            {
                try
                {
                    var sharePointPath = (DesktopLocation.Provider as MicrosoftTeamsProviderLoader).GetSharePointPath(DesktopLocation.Path);
                    this.PathPrefix = Path.GetDirectoryName(sharePointPath.Value) + Path.DirectorySeparatorChar;
                    this.PathSuffix = Path.GetFileName(sharePointPath.Value);
                }
                catch (MicrosoftTeamsException teamsException)
                {
                    Log.UI.Error(teamsException);
                }
            }
            else
            {
                // Only fixed drives are split. Any other drive type shows the whole path as the
                // prefix, with an empty suffix.
                if (DesktopLocation.DriveType == DriveType.Fixed)
                {
                    this.PathPrefix = Path.GetDirectoryName(DesktopLocation.Path) + Path.DirectorySeparatorChar;
                    this.PathSuffix = Path.GetFileName(DesktopLocation.Path);
                }
                else
                {
                    this.PathPrefix = DesktopLocation.Path;
                    this.PathSuffix = string.Empty;
                }
            }
        }

        private void Unlink(DesktopLocation obj)
        {
            this.LocationService.DeleteMobileLocationForDesktopLocation(obj);
        }

        public bool Linking
        {
            get
            {
                return this.linking;
            }
            set
            {
                this.Set(() => this.Linking, ref this.linking, value); ;
            }
        }

        private void Link(DesktopLocation locationToLink)
        {
            Action doLink = null;

            doLink = () =>
            {
            };

            // Linking is set before the task starts so that both link commands are blocked at
            // once. The auth-failure handler from the constructor resets it.
            this.Linking = true;
            Task.Factory.StartNew(doLink);
        }

        /// <summary>
        /// Unlike UnlinkCommand's check, this also requires the share-link policy to be off and the
        /// provider to support mobile links. It expects Provider to be non-null whenever IsProvider
        /// is true.
        /// </summary>
        public bool UnlinkAvailable =>
            !this.CurrentUser.HasPolicy(PolicyKey.ShareSecurePublicLinkDisabled) && this.DesktopLocation.IsProvider &&
            this.DesktopLocation.Provider.MobileLocationLinkSupported &&
            !string.IsNullOrWhiteSpace(this.DesktopLocation.MobileLocationId);

        /// <summary>
        /// Same policy and provider checks as UnlinkAvailable, except that MobileLocationId must be
        /// blank.
        /// </summary>
        public bool LinkSupported =>
            !this.CurrentUser.HasPolicy(PolicyKey.ShareSecurePublicLinkDisabled) && this.DesktopLocation.IsProvider && this.DesktopLocation.Provider.MobileLocationLinkSupported &&
            string.IsNullOrWhiteSpace(this.DesktopLocation.MobileLocationId);

        public bool RequiresUncConnect => ConnectToUncAvailable(this.DesktopLocation) && !this.IsLoadingPath;

        /// <summary>
        /// Returns true only for a network location without an existing cached path that is either
        /// not a provider or is backed by the network-drive loader. A bare drive root also needs
        /// GetMappedDriveInfo to return a value. For example, a network drive root with a missing
        /// cached path and no mapped-drive info returns false.
        /// </summary>
        private static bool ConnectToUncAvailable(IDesktopLocation desktopLocation)
        {
            if (desktopLocation == null)
            {
                return false;
            }

            if (!desktopLocation.IsNetworkLocation)
            {
                return false;
            }

            if (desktopLocation.IsProvider && !(desktopLocation.Provider is NetworkDriveProviderLoader))
            {
                return false;
            }

            if (desktopLocation.CachedPathExists)
            {
                return false;
            }

            var path = desktopLocation.Path;

            if (Path.IsDriveRoot(path) && RegistryUtils.Network.GetMappedDriveInfo(path) == null)
            {
                return false;
            }

            return true;
        }

        private void ConnectToUnc(IDesktopLocation desktopLocation)
        {

            Task.Factory.StartNew(() =>
            {

            });
        }

        public RelayCommand<DesktopLocation> LinkCommand
        {
            get { return this.linkCommand; }
            set { this.linkCommand = value; }
        }

        public RelayCommand<DesktopLocation> UnlinkCommand
        {
            get { return this.unlinkCommand; }
            set { this.unlinkCommand = value; }
        }

        public RelayCommand<IDesktopLocation> ConnectToUncCommand
        {
            get { return this.connectToUncCommand; }
            set { this.connectToUncCommand = value; }
        }

        public IDesktopLocation DesktopLocation
        {
            get
            {
                return this.desktopLocation;
            }
            private set
            {
                this.desktopLocation = value;
            }
        }

        public string IconPath
        {
            get { return this.iconPath; }
            private set { this.iconPath = value; }
        }

        public string PathSuffix { get; private set; }
        public string PathPrefix { get; private set; }

        #region Binding

        public bool Enabled
        {
            get
            {
                return this.isActuallyEnabled;
            }
            // The requested value is overridden in order: a location that is not whitelisted is
            // forced off, then a required one is forced on, so required wins. For example,
            // Whitelisted false and Required true yields true.
            set
            {
                this.isActuallyEnabled = value;
                if (!this.DesktopLocation.Whitelisted)
                {
                    this.isActuallyEnabled = false;
                }

                if (this.DesktopLocation.Required)
                {
                    this.isActuallyEnabled = true;
                }

                if (this.isActuallyEnabled)
                {
                    var otherLocations = DesktopLocationManager.Instance.StoredDesktopLocations.Except(this.DesktopLocation);
                    // IsEnablingAllowed is consulted only when this call returns true. If enabling
                    // is then disallowed, the value reverts to false and an error is posted on the
                    // UI thread.
                    if (MicrosoftTeamsProviderLoader.TryEnableBoundLocationIfRequired(this.DesktopLocation, otherLocations))
                    {
                        if (!this.locationSettingsViewModel.IsEnablingAllowed)
                        {
                            this.isActuallyEnabled = false;
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                this.ErrorMessages?.Invoke(this, new ErrorEventArgs(SecStrings.MSG_EnableWithPolicyDisabledTitle, SecStrings.MSG_EnableWithPolicyDisabledText));
                            });
                        }
                    }
                }

                // IsLoadingPath is cleared, which notifies IsCheckboxEnabled, before the result is
                // written to the location and Enabled is raised.
                this.IsLoadingPath = false;

                this.DesktopLocation.Enabled = this.isActuallyEnabled;
                this.RaisePropertyChanged(() => this.Enabled);
            }
        }

        public bool IsPseudoEnabled
        {
            get
            {
                return this.isPseudoEnabled;
            }
            // The incoming value is ignored. A checked box is unchecked and the location disabled.
            // An unchecked box stays unchecked and RestrictedEnabling is raised instead. The
            // change is raised in both cases so the view resyncs with the stored state.
            set
            {
                if (this.isPseudoEnabled)
                {
                    this.isPseudoEnabled = false;
                    this.DesktopLocation.Disable();
                }
                else
                {
                    this.RestrictedEnabling?.Invoke(this, new EventArgs());
                }

                this.RaisePropertyChanged(() => this.IsPseudoEnabled);
            }
        }

        private bool IsLoadingPath
        {
            get => this.isLoadingPath;
            set
            {
                this.isLoadingPath = value;
                // Notifies IsCheckboxEnabled so the view re-reads it from the manager. No
                // notification is raised for IsLoadingPath itself or for RequiresUncConnect.
                this.RaisePropertyChanged(() => this.IsCheckboxEnabled);
            }
        }

        /// <summary>
        /// A location whose cached path is missing gets an active checkbox only if the manager
        /// allows disabling it.
        /// </summary>
        public bool IsCheckboxEnabled => DesktopLocationManager.Instance.CanLocationBeDisabled(this.DesktopLocation) || (this.DesktopLocation.CachedPathExists && DesktopLocationManager.Instance.CanLocationBeEnabled(this.DesktopLocation));

        /// <summary>
        /// Raised from the IsPseudoEnabled setter in place of enabling directly.
        /// </summary>
        public event EventHandler RestrictedEnabling;

        public event EventHandler<SuccessEventArgs> SuccessMessages;

        public event EventHandler<ErrorEventArgs> ErrorMessages;
        #endregion
    }
}
