/*
 * Receives callbacks from the file system, core, tray icon and navigation layers and turns them
 * into tray notifications, dialogs, window navigation and analytics activities. Many handlers can
 * be called off the UI thread, so window and dialog work goes through
 * DispatcherHelper.CheckBeginInvokeOnUI. Several callers (the plain-text warning, the
 * account-linking question, the synchronous download) block on a ManualResetEvent until the UI
 * thread answers. Windows and dialogs opened here are tracked in two lists, and Exit refuses to
 * shut down while the dialog list is non-empty. OnSessionStarted subscribes the device-code
 * handler to CurrentUserChanged and OnSessionEnd removes it, so the two calls are expected in that
 * order.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Analytics;
using Rentevia.Core.Exceptions;
using Rentevia.Core.Rx;
using Rentevia.Core.Shareable;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using Rentevia.Desktop.BulkOperation;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Rentevia.UI.Analytics;
using Rentevia.UI.Common;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;
using Rentevia.UI.WPF.Server;
using Rentevia.UI.WPF.Views;
using Rentevia.UI.WPF.Views.Common;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus.Events;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Native;
using Application = System.Windows.Application;
using Console = System.Console;
using MessageWindow = Rentevia.UI.WPF.Views.Common.MessageWindow;
using MessageWindowWithHyperlink = Rentevia.UI.WPF.Views.Common.MessageWindowWithHyperlink;
using ResourceNotFoundException = Fenvivia.Common.Http.Exceptions.ResourceNotFoundException;
using SecResources = Rentevia.Assets.Resources.SecResources;

namespace Rentevia.UI.WPF
{
    public sealed partial class LegacyRenteviaApp : IRenteviaDesktopDelegate, IRenteviaBaseDelegate, IRenteviaCoreDelegate, IFileSystemDelegate, ISecNotifyIconDelegate, INavigationController
    {
        /// <summary>
        /// Tray icon built in the constructor with this instance as its delegate; almost every
        /// user-facing notification in this class is shown through it.
        /// </summary>
        private readonly SecNotifyIcon _secNotifyIcon;

        /// <summary>
        /// Windows opened through OpenWindow; CloseWindow&lt;T&gt; finds windows here by type, and
        /// CloseOpenWindows and CloseWindow&lt;T&gt; remove entries when they close them.
        /// </summary>
        private readonly List<BaseWindow> _openWindows = new List<BaseWindow>();

        /// <summary>
        /// Dialogs opened through OpenDialogWindow; while this list holds any entry, Exit aborts
        /// and force-closes them instead of shutting down.
        /// </summary>
        private readonly List<BaseDialogWindow> _dialogs = new List<BaseDialogWindow>();

        private AboutWindow _aboutWindow;

        private HelpWindow _helpWindow;

        private LoginWindow _loginWindow;

        /// <summary>
        /// Read by OnRemountRequired to decide whether a remount prompt would interrupt the
        /// settings view the user already has open.
        /// </summary>
        private SettingsWindow _settingsWindow;

        private TutorialWindow _tutorialWindow;

        public delegate void UserChangedHandler(object sender, UserChangedContext userChangedContext);

        public delegate void SettingsChangedHandler(object sender);

        /// <summary>
        /// Created lazily by the first OnTrackEncryptedFileSizeSanity call and tracked only once,
        /// during Exit, and only if it was ever created.
        /// </summary>
        private Analytics.OutdatedFileFormatActivity _fileSizeSanityActivity;

        /// <summary>
        /// Filename hashes already counted, so repeated reports for the same file do not raise the
        /// totals; created together with the activity above.
        /// </summary>
        private HashSet<int> _fileSizeSanitySeenFiles;

        /// <summary>
        /// Used by OnNameConflict and OnOutdatedFileFormat to show notifications that start a
        /// chained bulk operation when clicked.
        /// </summary>
        private BulkOperationNotificationHelper _appNotificationHelper;

        /// <summary>
        /// One-day repeating loop; Exit stops it before unmounting the volume.
        /// </summary>
        private readonly Repeat _auditLoop = new(TimeSpan.FromDays(1));

        [Obsolete("Only App.xmal.cs is allowed to instantiate this class.")]
        public LegacyRenteviaApp()
        {
            // Passing this makes the tray icon call back into the SecNotifyIconDelegate handlers
            // defined below.
            _secNotifyIcon = new SecNotifyIcon(this);
        }

        #region SignOutAndExit

        /// <summary>
        /// Set by the first Exit call so later calls return at once; Exit resets it to false when
        /// it aborts because dialogs are open, so a later Exit can try again.
        /// </summary>
        private bool _isTerminating;
        /// <summary>
        /// The lock is static while the flag it guards is per instance; every read and write of
        /// _isTerminating in Exit happens inside it.
        /// </summary>
        private static readonly object _isTerminatingLock = new();

        #endregion

        #region Volume

        /// <summary>
        /// A single static listener shared by all browser-based account linking;
        /// OnBrowserCallbackUrlRequired stops it before each start, so only the latest callback
        /// listener is active.
        /// </summary>
        private static readonly WebServer WebServer = new WebServer(true);

        /// <summary>
        /// Guards the test-and-set of _mountVolumeActive in TrySetMountVolumeActive.
        /// </summary>
        private static readonly object MountLock = new();

        /// <summary>
        /// Marks that the drive has already been opened in Explorer after a mount, so later mounts
        /// do not open it again; SignOutAndExit clears it without the lock, and volatile makes that
        /// write visible to other threads.
        /// </summary>
        private volatile bool _mountVolumeActive;

        /// <summary>
        /// Path of a file used as a custom random source; VerifyRandomImplementation does nothing
        /// while it is null or whitespace.
        /// </summary>
        private string _pathToCustomRandomFile;

        /// <summary>
        /// Each service getter looks the service up in the shared holder on every call instead of
        /// keeping its own reference.
        /// </summary>
        private FileSystem.LocationService GetLocationService()
        {
            return BCApp.ServicesHolder.LocationService;
        }

        private Core.IFileSystemService GetFileSystemService()
        {
            return BCApp.ServicesHolder.FileSystemService;
        }

        private Core.IEncryptionService GetEncryptionService()
        {
            return BCApp.ServicesHolder.EncryptionService;
        }

        private Core.UserManagement.IUserManagementService GetUserManagementService()
        {
            return BCApp.ServicesHolder.UserManagementService;
        }

        private IPathConverterService GetPathConverterService()
        {
            return BCApp.ServicesHolder.PathConverterService;
        }

        private LifecycleService GetLifecycleService()
        {
            return BCApp.ServicesHolder.LifecycleService;
        }

        private AnalyticsService GetAnalyticsService()
        {
            return BCApp.ServicesHolder.AnalyticsService;
        }

        private IRenteviaSettings GetRenteviaSettings()
        {
            return DefaultRenteviaSettings.Instance;
        }

        /// <summary>
        /// Atomic test-and-set: only the first caller after the flag was cleared gets true. If two
        /// mount callbacks race, exactly one of them proceeds to open the drive.
        /// </summary>
        private bool TrySetMountVolumeActive()
        {
            lock (MountLock)
            {
                if (_mountVolumeActive)
                {
                    return false;
                }

                _mountVolumeActive = true;
                return true;
            }
        }

        internal string GetPathToCustomRandomFile()
        {
            return _pathToCustomRandomFile;
        }

        internal void SetPathToCustomRandomFile(string filePath)
        {
            _pathToCustomRandomFile = filePath;
        }

        public bool IsInCustomKeyMode { get; set; }

        public bool IsResetting { get; private set; }

        #endregion

        #region INavigationController

        public event UserChangedHandler CurrentUserChanged;

        /// <summary>
        /// Only logs the pending change; the work happens in OnUserDidChange.
        /// </summary>
        public void OnUserWillChange(UserChangedContext userChangedContext)
        {
            Log.UI.Info(
                "LegacyRenteviaApp::OnUserWillChange()",
                userChangedContext
            );
        }

        /// <summary>
        /// A change that handled an expired password sends the user to the main view and does not
        /// raise CurrentUserChanged; any other change raises the event on the UI thread.
        /// </summary>
        public void OnUserDidChange(UserChangedContext userChangedContext)
        {
            Log.UI.Info(
                "LegacyRenteviaApp::OnUserDidChange()",
                userChangedContext
            );

            if (userChangedContext.PasswordExpiredHandled)
            {
                Navigate(this, SecNavigationEventArgs.MainArgs); // NavigationController.Navigate
            }
            else
            {
                // The handler is copied to a local so an unsubscribe between the null check and
                // the queued invoke cannot leave a null delegate; handlers added after this line
                // do not receive this change.
                var changedHandler = CurrentUserChanged;
                if (changedHandler != null)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(
                        () => changedHandler.Invoke(this, userChangedContext)
                    ); // DispatcherHelper.CheckBeginInvokeOnUI
                }
            }
        }

        public event SettingsChangedHandler SettingsChanged;

        /// <summary>
        /// Unlike CurrentUserChanged, this event is raised synchronously on the calling thread.
        /// </summary>
        public void OnSettingsChanged()
        {
            SettingsChanged?.Invoke(this);
        }

        #endregion

        #region FileSystemDelegate

        public void OnRenteviaConnectionStateChanged(ConnectionState connectionState)
        {
            // The icon reflects every state first; the two checks below only add or drop
            // notifications.
            _secNotifyIcon.SetConnectionState(connectionState);

            // An SSL failure shows a warning titled with the offline-mode label; clicking it opens
            // the troubleshooting page.
            if (connectionState == ConnectionState.SSLError)
            {
                _secNotifyIcon.ShowNotification(
                    SecStrings.LAB_OfflineMode,
                    SecStrings.MSG_ConnectionClosedInvalidSSL + "\n" +
                    SecStrings.MSG_ClickHereForMoreInformation,
                    ToolTipIcon.Warning,
                    delegate { Process.Start(Internals.Url_Troubleshoot); }
                ); // SecNotifyIcon.ShowNotification
            }

            if (connectionState == ConnectionState.Online)
            {
                // removing the ssl error notification when connected again
                _secNotifyIcon.SuppressQueuedNotifications(SecStrings.LAB_OfflineMode);
            }
        }

        /// <summary>
        /// Navigates to the protection view and shows the tray icon in its protected state.
        /// </summary>
        public void OnAppProtected()
        {
            Navigate(this, SecNavigationEventArgs.AppProtectionArgs); // NavigationController.Navigate

            _secNotifyIcon.Visible = true;
            _secNotifyIcon.ChangeState(SecNotifyIconState.Protected);
        }

        /// <summary>
        /// Runs after each successful mount: updates the tray state, adds the Explorer
        /// navigation-pane icon, then picks at most one of three follow-ups before handling Office
        /// templates and queued encrypted items.
        /// </summary>
        public void OnVolumeMounted()
        {
            Log.UI.Info(
                "LegacyRenteviaApp::OnVolumeMounted()",
                null
            );

            _secNotifyIcon.ChangeState(SecNotifyIconState.Mounted);

            // The navigation-pane icon is registered for the configured drive letter unless
            // configuration disables Explorer quick access.
            if (!Fenvivia.Common.Configuration.DisableExplorerQuickAccess)
            {
                RegistryUtils.ShowNavigationPaneIcon(
                    GetRenteviaSettings().VolumeSettings.DriveLetter
                ); // RegistryUtils.ShowNavigationPaneIcon
            }

            IRenteviaSettings renteviaSettings = DefaultRenteviaSettings.Instance;
            IVolumeSettings volumeSettings = renteviaSettings.VolumeSettings;

            // First branch: high-performance mode is on but the file format was never verified, so
            // the whole volume from "/" is checked on the UI thread. The flag is set only when the
            // run was not canceled, so a canceled run is repeated on the next mount.
            if (volumeSettings.IsHighPerformanceModeEnabled && !volumeSettings.DidVerifyFileFormatForHighPerformanceMode)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(
                    delegate
                    {
                        GetFileSystemService().FixOutdatedFileFormat("/", null,
                            (_, args) =>
                            {
                                if (!args.Result.Canceled)
                                {
                                    volumeSettings.DidVerifyFileFormatForHighPerformanceMode = true;
                                }
                            }
                        ); // fileSystemService.FixOutdatedFileFormat
                    }
                ); // DispatcherHelper.CheckBeginInvokeOnUI
            }
            else if (!volumeSettings.IsHighPerformanceModeEnabled && volumeSettings.DidVerifyFileFormatForHighPerformanceMode)
            {
                // High-performance mode was turned off after a verification; clearing the flag
                // makes a later re-enable verify again.
                volumeSettings.DidVerifyFileFormatForHighPerformanceMode = false;
            }
            else if (!OpenEncryptedItemHandler.Instance.HasEnqueued && TrySetMountVolumeActive() && renteviaSettings.ApplicationSettings.SessionStarts <= 1)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(OpenDrive);
            }

            if (Rentevia.Core.Flags.IsOfficeIntegrationFeatureEnabled)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => Office.TemplateRegistration.RegisterTemplates());
            }

            // A queued encrypted item is opened on a background task instead of opening the drive
            // window.
            if (OpenEncryptedItemHandler.Instance.HasEnqueued)
            {
                Task.Factory.StartNew(() => OpenEncryptedItemHandler.Instance.Invoke());
            }
        }

        /// <summary>
        /// Reports the failure, then either shows a final error, retries silently, or asks the
        /// user; completionHandler receives the retry decision except when the user picks the
        /// cancel button in the warning dialog.
        /// </summary>
        public void OnMountFailed(Exception exception, int mountAttempts,
            Action<MountingFailureRecoveryContext> completionHandler)
        {
            Log.UI.Error(
                "LegacyRenteviaApp::OnMountFailed()",
                exception
            );
            Fenvivia.Common.Analytics.Activity.TrackAlways(new Analytics.MountFailedActivity(exception));
            _secNotifyIcon.ChangeState(SecNotifyIconState.NoDrive);
            // Any other exception type is wrapped, so the rest of the method can always read
            // Title, FailureReason and RecoverySuggestion.
            if (exception is not VolumeMountFailedException mountFailedException)
            {
                Log.UI.Error(
                    "- Exception is desktop advanced exception",
                    null
                );
                mountFailedException = new VolumeMountFailedException(exception);
            }

            Console.WriteLine(
                "\r\nException raised: " +
                mountFailedException.Title +
                "\r\nException raised: " +
                mountFailedException.FailureReason +
                "\r\nException raised: " +
                mountFailedException.RecoverySuggestion
            );
            // Exact-type comparison: a plain VolumeMountFailedException, including every wrapped
            // foreign exception, gets the final error dialog with only an exit button; subclasses
            // fall through to the else branch with tailored recovery.
            if (mountFailedException?.GetType() == typeof(VolumeMountFailedException))
            {
                // The dialog is only queued on the UI thread, so completionHandler below runs with
                // ShouldRetry false without waiting for the user.
                DispatcherHelper.CheckBeginInvokeOnUI(delegate
                {
                    MessageWindow
                        .CreateGenericDialog(mountFailedException.FailureReason, mountFailedException.Title,
                            SecDialogIcon.Error,
                            SecStrings.LAB_Exit, new RelayCommand(() => Exit(), false),
                            mountFailedException.RecoverySuggestion)
                        .ShowDialog(); // MessageWindow.CreateGenericDialog
                });

                completionHandler(
                    new MountingFailureRecoveryContext // completionHandler
                    {
                        ShouldRetry = false
                    }
                );
            }
            else
            {
                // Defaults: a retry button that retries and a cancel button that exits the app.
                // The type checks below run in sequence, so when an exception matches several of
                // them the last matching block's settings win.
                bool shouldRetry = true;
                Action recoveryAction = null;
                string recoveryLabel = SecStrings.LAB_Retry;

                Action defaultCancelAction = () => Exit();
                string defaultCancelLabel = SecStrings.LAB_Exit;

                // retry possible
                if (mountFailedException is VolumeMountFailedRestartSuggestedException)
                {
                    // A restart is suggested: the recovery button restarts the computer at once
                    // with shutdown /r /t 00, and no retry is reported.
                    shouldRetry = false;
                    recoveryLabel = SecStrings.LAB_RestartComputerNow;
                    ProcessStartInfo psi = new ProcessStartInfo("shutdown", "/r /t 00") // ProcessStartInfo
                    {
                        CreateNoWindow = true,
                        UseShellExecute = false
                    };
                    recoveryAction = () => Process.Start(psi); // Process.Start
                }

                if (mountFailedException is AllVolumeDriveLettersInUseException)
                {
                    // All drive letters in use keeps the default retry button and retries after
                    // the user confirms.
                    shouldRetry = true;
                }

                if (mountFailedException is VolumeDriveLetterInUseException)
                {
                    // A specific drive letter is taken: the recovery button opens the settings
                    // page that shows the drive-letter conflict, without retrying.
                    shouldRetry = false;
                    recoveryLabel = SecStrings.LAB_GoToSettings;
                    recoveryAction = () =>
                        Navigate(
                            this,
                            Rentevia.UI.ViewModels.SettingsNavigationArgs.ShowDriveletterInUse()
                        ); // NavigationController.Navigate
                }

                if (mountFailedException is VolumeMountAsPnpFailedException)
                {
                    // Mounting as a Plug and Play device failed: the recovery button opens the
                    // advanced settings, without retrying.
                    shouldRetry = false;
                    recoveryLabel = SecStrings.LAB_GoToSettings;
                    recoveryAction = () =>
                        Navigate(
                            this,
                            Rentevia.UI.ViewModels.SettingsNavigationArgs.ShowAdvancedSettings()
                        ); // NavigationController.Navigate
                }

                if (mountFailedException is VolumeMountFailedForCurrentUserException)
                {
                    // Per-user failures are retried silently for the first three attempts: each
                    // waits 3000 ms, blocking the calling thread, and asks for a retry without any
                    // dialog. With mountAttempts 1, 2 and 3 this path runs; at 4 the warning
                    // dialog appears.
                    if (mountAttempts <= 3)
                    {
                        Log.UI.Warn(
                            string.Format(
                                "Mounting failed for {0}. Attempt {1} of {2}.",
                                "current user",
                                mountAttempts,
                                3
                            ),
                            exception
                        ); // string.Format

                        Task.Delay(3000).Wait(); // Task.Wait

                        completionHandler(
                            new MountingFailureRecoveryContext // completionHandler
                            {
                                ShouldRetry = true
                            }
                        );

                        return;
                    }

                    // After three silent attempts the recovery button opens advanced settings, and
                    // the cancel button becomes a restart of the computer instead of exiting.
                    shouldRetry = false;
                    recoveryLabel = SecStrings.LAB_GoToSettings;
                    recoveryAction = () =>
                        Navigate(
                            this,
                            Rentevia.UI.ViewModels.SettingsNavigationArgs.ShowAdvancedSettings()
                        ); // NavigationController.Navigate
                    defaultCancelLabel = SecStrings.LAB_RestartComputerNow;
                    ProcessStartInfo psi = new ProcessStartInfo("shutdown", "/r /t 00") // ProcessStartInfo
                    {
                        CreateNoWindow = true,
                        UseShellExecute = false
                    };
                    defaultCancelAction = () => Process.Start(psi); // Process.Start
                }

                // The first button label is recoveryLabel and the second defaultCancelLabel; a
                // true result runs the recovery action, if any, then reports shouldRetry, while a
                // false result runs only the cancel action and does not call completionHandler.
                if (MessageWindow.ShowWarning( // MessageWindow.ShowWarning
                        mountFailedException.FailureReason,
                        mountFailedException.Title,
                        mountFailedException.RecoverySuggestion,
                        recoveryLabel,
                        defaultCancelLabel
                    ))
                {
                    if (recoveryAction != null)
                    {
                        recoveryAction();
                    }

                    completionHandler(
                        new MountingFailureRecoveryContext // completionHandler
                        {
                            ShouldRetry = shouldRetry
                        }
                    );
                }
                else
                {
                    defaultCancelAction();
                }
            }
        }

        /// <summary>
        /// Unmount failures are logged as warnings and never retried.
        /// </summary>
        public void OnUnmountVolumeFailed(Exception exception, Action<MountingFailureRecoveryContext> completionHandler)
        {
            Log.UI.Warn(
                "LegacyRenteviaApp::OnUnmountVolumeFailed()",
                exception
            ); // Log.UI.Warn
            completionHandler(
                new MountingFailureRecoveryContext // completionHandler
                {
                    ShouldRetry = false
                }
            );
        }

        public void OnVolumeUnmounted()
        {
            Log.UI.Info(
                "LegacyRenteviaApp::OnVolumeUnmounted()",
                null
            );

            // Removes the Explorer navigation-pane icon added by OnVolumeMounted and shows the
            // no-drive state.
            RegistryUtils.HideNavigationPaneIcon();
            _secNotifyIcon.ChangeState(SecNotifyIconState.NoDrive);
        }

        /// <summary>
        /// processName is ignored; the result comes from ShowPlainTextWarningDialogWindow.
        /// </summary>
        public bool OnPlainTextFileCreating(string fileName, string processName)
        {
            return ShowPlainTextWarningDialogWindow(fileName);
        }

        /// <summary>
        /// Counts each filename hash once, with its first report deciding whether it is outdated.
        /// Example: reports (5, true), (5, true), (7, false) give TotalFiles 2 and OutdatedFiles 1;
        /// two different files with the same hash are counted as one.
        /// </summary>
        public void OnTrackEncryptedFileSizeSanity(int filenameHash, bool hasBrokenFileSize)
        {
            if (_fileSizeSanityActivity == null)
            {
                _fileSizeSanityActivity = new Analytics.OutdatedFileFormatActivity(); // Analytics.OutdatedFileFormatActivity
                _fileSizeSanitySeenFiles = new HashSet<int>();
            }

            if (_fileSizeSanitySeenFiles.Add(filenameHash))
            {
                _fileSizeSanityActivity.TotalFiles++;
                if (hasBrokenFileSize)
                {
                    _fileSizeSanityActivity.OutdatedFiles++;
                }
            }
        }

        #endregion

        #region SecNotifyIconDelegate

        /// <summary>
        /// The tray icon reports that no location exists yet, so the settings view opens.
        /// </summary>
        public void OnNoLocationDefined()
        {
            Navigate(this, SecNavigationEventArgs.SettingsArgs); // NavigationController.Navigate
        }

        /// <summary>
        /// Hides the tray icon, closes every open window, and removes the device-code handler that
        /// OnSessionStarted subscribed.
        /// </summary>
        public void OnSessionEnd()
        {
            Log.UI.Info(
                "LegacyRenteviaApp::OnSessionStart()",
                null
            );

            _secNotifyIcon.Visible = false;
            _secNotifyIcon.ChangeState(SecNotifyIconState.LoggedOut);

            CloseOpenWindows();

            CurrentUserChanged -= OnCurrentUserChanged;
        }

        /// <summary>
        /// Starts a session: counts it, raises a user change, shows the tour or the main view,
        /// switches the tray icon to mounting, and subscribes the device-code handler.
        /// </summary>
        public void OnSessionStarted()
        {
            Log.UI.Info(
                "LegacyRenteviaApp::OnSessionStarted()",
                null
            );

            // counts starts of new session
            DefaultRenteviaSettings.Instance.ApplicationSettings.SessionStarts++;

            // An all-false context raises CurrentUserChanged; since the handler list is copied
            // before OnCurrentUserChanged is added further down, that handler does not see this
            // initial change.
            OnUserDidChange(new UserChangedContext(false, false, false, false, false));

            // SessionStarts was already incremented above, so the very first session sees 1 here
            // and gets the tour unless configuration disables it; this matches the SessionStarts
            // <= 1 check in OnVolumeMounted.
            if (
                !Fenvivia.Common.Configuration.DisableInitialTutorialAndTour &&
                DefaultRenteviaSettings.Instance.ApplicationSettings.SessionStarts == 1
            )
            {
                Navigate(this, SecNavigationEventArgs.TourArgs); // NavigationController.Navigate
            }
            else
            {
                // Any later session opens the main view, and the news or tutorial check runs on
                // the thread pool with the configuration flag deciding whether the tutorial is
                // skipped.
                Navigate(this, SecNavigationEventArgs.MainArgs); // NavigationController.Navigate

                // ShowTutorialOrInAppNewsIfRequired() runs in parallel
                Task.Run(delegate { ShowTutorialOrInAppNewsIfRequired(Fenvivia.Common.Configuration.DisableInitialTutorialAndTour); });
            }

            _secNotifyIcon.ChangeState(SecNotifyIconState.Mounting);
            _secNotifyIcon.Visible = true;

            ShowBitdefenderIncompatibilityAlertIfNeeded();
            CurrentUserChanged += OnCurrentUserChanged;

            Fenvivia.Common.Analytics.Activity.TrackChange(new PlatformDetailsActivity());
        }

        /// <summary>
        /// Reacts only to device-code changes: it always closes an existing device-code window and
        /// opens a new one when the current user has a non-null code, so a cleared code just closes
        /// the window.
        /// </summary>
        private void OnCurrentUserChanged(object sender, UserChangedContext userChangedContext)
        {
            if (!userChangedContext.DeviceCodeChanged)
            {
                return;
            }

            var deviceCode = GetUserManagementService().CurrentUser.DeviceCode;
            // Closing is queued on the UI thread before the open below, so the old window is gone
            // before the new one appears.
            CloseWindow<DeviceCodeWindow>();
            if (deviceCode != null)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    OpenWindow<DeviceCodeWindow>(() =>
                        new DeviceCodeWindow(deviceCode, CloseWindow<DeviceCodeWindow>)
                    )
                );
            }
        }

        /// <summary>
        /// Warns once about a known incompatibility: skipped after acknowledgement, and otherwise
        /// shown only when any module name from EnvironmentUtils.GetLoadedModuleNames, lowercased,
        /// equals one of the two listed names.
        /// </summary>
        private void ShowBitdefenderIncompatibilityAlertIfNeeded()
        {
            if (GetRenteviaSettings().ApplicationSettings.BitdefenderIncompatibilityAcknowledged)
            {
                return;
            }

            var keywords = new[] { "atc.dll", "vexcore64.dll" };
            if (!EnvironmentUtils.GetLoadedModuleNames()
                    .Select(m => m.ToLower())
                    .Intersect(keywords)
                    .Any())
            {
                return;
            }

            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                // The acknowledgement is stored only when the user clicks the notification, so an
                // ignored warning shows again in a later session.
                _secNotifyIcon.ShowNotification(SecStrings.LAB_IncompatibilityWithBitdefender,
                    SecStrings.TEXT_BitdefenderIncompatibility, ToolTipIcon.Warning,
                    delegate
                    {
                        Launcher.LaunchWebsite(
                            Internals.Url_BitdefenderIncompatibilityLearnMore);
                        GetRenteviaSettings().ApplicationSettings.BitdefenderIncompatibilityAcknowledged = true;
                    });
            });
        }

        /// <summary>
        /// Asks the user to remount after a location change, unless the settings window is visible
        /// or its location form is open, where the prompt would interrupt the user's edit.
        /// </summary>
        public void OnRemountRequired(LocationChangedEventArgs eventArgs)
        {
            Log.UI.Info(
                "BCService::OnRemountRequired()",
                eventArgs
            );

            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                if (_settingsWindow.IsVisible || _settingsWindow.ViewModel.IsLocationFormVisible)
                {
                    return;
                }

                Navigate(this, SettingsNavigationArgs.ShowRemountRequired(eventArgs)); // NavigationController.Navigate
            });
        }

        /// <summary>
        /// Picks the message by what is known: provider and path, provider only, or otherwise the
        /// path-only text, which is also used when both are null.
        /// </summary>
        public void OnLocationMissing(LocationMissingEventArgs eventArgs)
        {
            string notificationText;
            if (eventArgs.ProviderName != null && eventArgs.Path != null)
            {
                notificationText = string.Format(
                    EnvironmentUtils.CurrentCulture,
                    SecStrings.MSG_SyncClientXAtXIsMissing,
                    eventArgs.ProviderName, // string.Format
                    eventArgs.Path
                );
            }
            else if (eventArgs.ProviderName != null && eventArgs.Path == null)
            {
                notificationText = string.Format(
                    EnvironmentUtils.CurrentCulture,
                    SecStrings.MSG_SyncClientXIsMissing,
                    eventArgs.ProviderName // string.Format
                );
            }
            else
            {
                notificationText = string.Format(
                    EnvironmentUtils.CurrentCulture,
                    SecStrings.MSG_LocationAtXIsMissing,
                    eventArgs.Path // string.Format
                );
            }

            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_LocationMissing,
                notificationText,
                ToolTipIcon.Warning,
                true
            ); // _secNotifyIcon.ShowNotification
        }

        /// <summary>
        /// News takes precedence over the tutorial; the tutorial shows only when it is not ignored
        /// by the caller and not disabled in the tutorial settings.
        /// </summary>
        public async void ShowTutorialOrInAppNewsIfRequired(bool ignoreTutorial)
        {
            var inAppNews = new InAppNewsUtils();
            if (await inAppNews.ShowInAppNewsRequired(GetUserManagementService().CurrentUser))
            {
                Navigate(this, InAppNewsNavigationArgs.Create(inAppNews.Url));
            }
            else if (!ignoreTutorial && !DefaultRenteviaSettings.Instance.TutorialSettings.Disabled)
            {
                Navigate(this, SecNavigationEventArgs.TutorialArgs); // NavigationController.Navigate
            }
        }

        /// <summary>
        /// The extension comes from the virtual path and the directory from the physical path;
        /// clicking the notification opens Explorer at that physical directory.
        /// </summary>
        public void OnFileExtensionNotAllowed(string virtualPath, string physicalPath)
        {
            string directory = global::Fenvivia.Common.IO.Path.GetDirectoryName(physicalPath); // global::Fenvivia.Common.IO.Path.GetDirectoryName
            string extension = global::Fenvivia.Common.IO.Path.GetExtension(virtualPath); // global::Fenvivia.Common.IO.Path.GetExtension

            _secNotifyIcon.ShowNotification(SecStrings.LAB_FileTypeNotAllowed,
                string.Format(EnvironmentUtils.CurrentCulture,
                    SecStrings.MSG_FilesWithXExtensionNotAllowedInBCDrive,
                    extension) + // string.Format
                "\n" +
                SecStrings.MSG_ClickToOpenOriginalLocation,
                ToolTipIcon.Error,
                virtualPath, () => GeneralNative.OpenExplorerWithLogging(directory, false)
            ); // _secNotifyIcon.ShowNotification
        }

        public void OnProviderRestrictionViolation(ProviderRestrictionViolationException violationException)
        {
            _secNotifyIcon.ShowNotification(violationException);
        }

        /// <summary>
        /// A folder and a file get different texts; both notifications carry the path and process
        /// name and no click action.
        /// </summary>
        public void OnItemFailedToCreateInRoot(string virtualPath, string processName, bool isDirectory)
        {
            if (isDirectory)
            {
                _secNotifyIcon.ShowNotification(SecStrings.MSG_CannotCreateFolderInDriveRoot,
                    SecStrings.MSG_ClickhereEditSettingsManageBcLocations,
                    ToolTipIcon.Warning, virtualPath, processName, null
                ); // _secNotifyIcon.ShowNotification
            }
            else
            {
                _secNotifyIcon.ShowNotification(SecStrings.MSG_CannotWriteToDriveRoot,
                    SecStrings.MSG_PleaseChooseSubfolderToContinue, ToolTipIcon.Warning, virtualPath, processName, null
                ); // _secNotifyIcon.ShowNotification
            }
        }

        /// <summary>
        /// Offers to resolve items hidden behind a same-named item: the scan starts in the physical
        /// parent directory, directories go one level deep, and files go one level for a folder
        /// conflict but int.MaxValue levels for a file conflict.
        /// </summary>
        public void OnNameConflict(string currentVirtualPath, string currentPhysicalPath, bool isDirectory)
        {
            var repositories = new List<string> { global::Fenvivia.Common.IO.Path.GetDirectoryName(currentPhysicalPath) }; // global::Fenvivia.Common.IO.Path.GetDirectoryName

            var recursiveEnumerableContext = new RecursiveEnumerableContext // RecursiveEnumerableContext
            {
                DirectoriesRecursionDepth = 1,
                FilesRecursionDepth = isDirectory ? 1 : int.MaxValue
            };

            ChainedBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo,
                    FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>
                nameConflictOperation =
                    ResolveFileHidingBulkOperation.CreateChainedOperation(currentVirtualPath, repositories,
                        recursiveEnumerableContext); // ResolveFileHidingBulkOperation.CreateChainedOperation

            // The operation is only built here; the notification helper starts it when the user
            // clicks.
            _appNotificationHelper.ShowNotification(
                currentVirtualPath,
                SecStrings.LAB_NameConflict,
                SecStrings.MSG_XHidesOtherItemsWithSameNameClickHereToResolve,
                nameConflictOperation); // _appNotificationHelper.ShowNotification
        }

        public void OnOutdatedFileFormat(string virtualPath, string physicalPath)
        {
            string directory = global::Fenvivia.Common.IO.Path.GetDirectoryName(physicalPath); // global::Fenvivia.Common.IO.Path.GetDirectoryName

            // The repair operation is limited to the physical directory that holds the outdated
            // file and starts when the notification is clicked.
            var startButton = RepairFileFormatBulkOperation.CreateChainedOperation(virtualPath,
                new List<string>() { directory }, null); // RepairFileFormatBulkOperation.CreateChainedOperation

            _appNotificationHelper.ShowNotification(
                virtualPath,
                SecStrings.LAB_OutdatedFileFormat,
                SecStrings.MSG_OutdatedFileFormatClickHereToFix,
                startButton); // _appNotificationHelper.ShowNotification
        }

        public void OnRecycleBinNotSupportOneDriveOnDemandFiles(string virtualPath)
        {
            // These texts are hard-coded English strings, unlike the resource strings used by the
            // other notifications.
            _secNotifyIcon.ShowNotification(
                "Deleting not supported",
                "Can't put selected items into Recycle Bin: On-demand specific files are not supported yet. Hold SHIFT key down while you delete to delete items and skip the Recycle Bin.",
                ToolTipIcon.Error,
                virtualPath
            );
        }

        public void OnRenteviaIsRunningExitRequired()
        {
            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_RenteviaIsRunning,
                SecStrings.MSG_ExitBcToRemoveDisconnectDrive,
                ToolTipIcon.Info,
                false
            );
        }

        /// <summary>
        /// Increments the persisted counter before tracking, so the activity carries the new value:
        /// a stored 2 becomes 3 and 3 is reported.
        /// </summary>
        public void OnBusinessProviderUpgradeRequired(Plan plan, IDesktopLocation location)
        {
            Log.UI.Info(
                "OnBusinessProviderUpgradeRequired",
                new WithProvider<Plan, AbstractProviderLoader>(plan, location.Provider)
            );
            GetRenteviaSettings().ApplicationSettings.BusinessProviderUpgradeRequiredCount =
                GetRenteviaSettings().ApplicationSettings.BusinessProviderUpgradeRequiredCount + 1;
            string locationDisplayName = location.DisplayName;
            string locationProviderName = location.Provider.GetDisplayName();
            Fenvivia.Common.Analytics.Activity.TrackAlways(new Analytics.BusinessProviderUpgradeRequiredActivity(
                plan, GetRenteviaSettings().ApplicationSettings.BusinessProviderUpgradeRequiredCount,
                new[] { locationProviderName }));
            // Any existing upgrade window is closed first, so at most one is shown for the latest
            // location.
            CloseWindow<BusinessProviderUpgradeRequiredWindow>();
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                OpenWindow<BusinessProviderUpgradeRequiredWindow>(() =>
                    new BusinessProviderUpgradeRequiredWindow(locationDisplayName, locationProviderName, location, plan,
                        CloseWindow<BusinessProviderUpgradeRequiredWindow>))); // OpenWindow
        }

        public void OnReadOnlyDriveRoot(string virtualPath)
        {
            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_ReadonlyDirectory,
                SecStrings.MSG_ClickHereEditBcLocations,
                ToolTipIcon.Error,
                virtualPath,
                () => Navigate(this, SecNavigationEventArgs.SettingsArgs) // NavigationController.Navigate
            ); // _secNotifyIcon.ShowNotification
        }

        public void OnDriveOutOfSpace(string virtualPath, string driveName, ulong requiredBytes, ulong availableBytes,
            ulong totalBytes)
        {
            // The three sizes are formatted as human-readable strings before being placed into the
            // localized text with the drive name.
            string notificationText = string.Format(
                EnvironmentUtils.CurrentCulture,
                SecStrings.TEXT_FileSystemNotificationNoSpaceLeft,
                driveName, // string.Format
                StringUtils.GetHumanReadableFileSizeString(requiredBytes),
                StringUtils.GetHumanReadableFileSizeString(availableBytes),
                StringUtils.GetHumanReadableFileSizeString(totalBytes)
            );
            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_NoSpaceLeft,
                notificationText,
                ToolTipIcon.Error,
                false
            ); // _secNotifyIcon.ShowNotification
        }

        /// <summary>
        /// Clicking opens Explorer at the physical path and then the learn-more page about long
        /// paths on Windows.
        /// </summary>
        public void OnPathTooLong(string physicalPath)
        {
            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_PathIsTooLong,
                SecStrings.MSG_PathTooLongCanEnableSupportInPreferences,
                ToolTipIcon.Error,
                physicalPath,
                delegate
                {
                    GeneralNative.OpenExplorerWithLogging(physicalPath, true);
                    Launcher.LaunchWebsite(Internals.Url_PathTooLongLearnMoreWindows); // Launcher.LaunchWebsite
                }
            );
        }

        public void OnDelayedWriteFailed(string virtualPath)
        {
            var fileName = global::Fenvivia.Common.IO.Path.GetFileName(virtualPath); // global::Fenvivia.Common.IO.Path.GetFileName
            var message = string.Format(
                EnvironmentUtils.CurrentCulture,
                SecStrings.MSG_UnableToSaveAllDataForFileX,
                fileName
            );

            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_DelayedWriteFailed,
                message,
                ToolTipIcon.Error,
                virtualPath
            );
        }

        public void OnInvalidPermissions(string virtualPath)
        {
            _secNotifyIcon.ShowNotification(
                SecStrings.LAB_InvalidPermissions,
                SecStrings.MSG_ClickHereFixPermissions,
                ToolTipIcon.Error,
                virtualPath,
                () => Navigate(this, ManagePermissionNavigationArgs.Create(virtualPath)) // NavigationController.Navigate
            );
        }

        /// <summary>
        /// Level OFF suppresses the notification. A FileOperationsException supplies its own title
        /// and a severity-based icon; any other exception uses the generic error title and icon.
        /// The message is always the exception's Message.
        /// </summary>
        public void OnFileSystemException(Exception exception, DebugLevel level)
        {
            if (level == DebugLevel.OFF)
            {
                return;
            }

            var icon = ToolTipIcon.Error;
            var title = SecStrings.LAB_RenteviaError;
            var message = exception.Message;

            if (exception is FileOperationsException fileOperationsException)
            {
                title = fileOperationsException.Title;
                icon = GetToolTipIconForSeverity(fileOperationsException.Severity);
            }

            _secNotifyIcon.ShowNotification(title, message, icon, false); // _secNotifyIcon.ShowNotification
        }

        /// <summary>
        /// Info and Warning map to the matching icon; every other severity, including any value
        /// added later, shows as an error.
        /// </summary>
        private ToolTipIcon GetToolTipIconForSeverity(FileOperationsException.Severities severity)
        {
            switch (severity)
            {
                case FileOperationsException.Severities.Info:
                    return ToolTipIcon.Info;
                case FileOperationsException.Severities.Warning:
                    return ToolTipIcon.Warning;
                default:
                    return ToolTipIcon.Error;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Opens the mounted drive in Explorer without blocking the caller: an outer task waits up
        /// to 5 seconds for an inner loop that checks every 500 ms whether the volume reports
        /// mounted and the drive directory exists.
        /// </summary>
        public void OpenDrive()
        {
            Log.Navigation.Info(
                "LegacyRenteviaApp::OpenDrive()",
                null
            );

            string physicalPath = GetRenteviaSettings().VolumeSettings.DriveLetter;

            // fire & forget
            Task.Run(
                    () =>
                    {
                        // retrieve until mounted
                        bool retrieved = Task
                            .Run(async () =>
                            {
                                while (!(GetFileSystemService().IsVolumeMounted && Directory.Exists(physicalPath)))
                                {
                                    await Task.Delay(TimeSpan.FromMilliseconds(500));
                                }
                            }) // Task.Run
                            .Wait(TimeSpan.FromSeconds(5)); // Task.Wait

                        // Wait returns false when the 5-second limit passes first, so the drive
                        // stays closed and only an error is logged.
                        if (retrieved)
                        {
                            GeneralNative.OpenExplorerWithLogging(physicalPath, false);
                        }
                        else
                        {
                            Log.Navigation.Error(
                                "Could not open drive explorer.",
                                null
                            );
                        }
                    }); // Task.Run
        }

        /// <summary>
        /// Clears the mount flag, marks the app as resetting, asks the backend to reset locations,
        /// and exits whether the reset succeeds or fails.
        /// </summary>
        public void SignOutAndExit()
        {
            _mountVolumeActive = false;
            Fenvivia.Common.Analytics.Activity.TrackAlways(new Analytics.SimpleNamedActivity("Sign out"));
            IsResetting = true;

            // Retry(5) subscribes to the reset up to five times in total; work starts on the task
            // pool and results come back on the dispatcher, where the error callback also reports
            // ResetFailed before exiting.
            GetLocationService().Reset() // LocationService.Reset
                .Retry(5) // Observable.Retry
                .SubscribeOn(TaskPoolScheduler.Default) // Observable.SubscribeOn
                .ObserveOnDispatcher() // DispatcherObservable.ObserveOnDispatcher
                .SubscribeCompleted((ex) => // Rx.Extensions.SubscribeCompleted
                {
                    Log.AppInfo.Warn(
                        "Failed response to reset from backend",
                        ex
                    );
                    GetLifecycleService().Report(LifecycleService.Event.ResetFailed);
                    Exit();
                }, () => { Exit(); }); // Observable.SubscribeCompleted
        }

        /// <summary>
        /// Shuts the app down in a fixed order: guard against a second call, refuse while dialogs
        /// are open, stop the audit loop, unmount, send final analytics, report suspension, and
        /// finally shut down the WPF application.
        /// </summary>
        public async void Exit()
        {
            lock (_isTerminatingLock)
            {
                if (_isTerminating)
                {
                    return;
                }
                else
                {
                    _isTerminating = true;
                }

                // With dialogs open the dialogs are force-closed on the UI thread and the flag is
                // reset, so the user has to exit again once they are gone.
                if (_dialogs.Count > 0)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(CantExitWithDialogsOpen);
                    _isTerminating = false;
                    return;
                }
            }

            _secNotifyIcon.ChangeState(SecNotifyIconState.Exiting);

            _auditLoop.Stop();

            // Unmounting runs on a task and is awaited, so analytics and shutdown happen only
            // after the volume is gone.
            await Task.Factory.StartNew(UnmountVolume);

            if (_fileSizeSanityActivity != null)
            {
                Fenvivia.Common.Analytics.Activity.TrackAlways(_fileSizeSanityActivity);
            }

            Fenvivia.Common.Analytics.Activity.TrackAlways(new Analytics.ExitActivity());

            // Analytics are stopped after the last activities above are tracked, so they are
            // included.
            GetAnalyticsService().Stop(true, 1000); // AnalyticsService.Stop
            GetLifecycleService().Report(LifecycleService.Event.Suspend);

            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                Application.Current.Shutdown(); // Application.Shutdown
            });
        }

        /// <summary>
        /// Every navigation is tracked with its target page, and the arguments are stamped with the
        /// sender before NavigateOnUI runs on the UI thread.
        /// </summary>
        public void Navigate(object sender, SecNavigationEventArgs args)
        {
            Fenvivia.Common.Analytics.Activity.TrackAlways(new Analytics.ChangeViewActivity(args.NewPage));
            args.Sender = sender;

            DispatcherHelper.CheckBeginInvokeOnUI(() => NavigateOnUI(args)); // DispatcherHelper.CheckBeginInvokeOnUI
        }

        /// <summary>
        /// Closes every BaseWindow the application knows about, not just tracked ones, except those
        /// passed in skip; ToList takes a snapshot because closing changes the Windows collection.
        /// </summary>
        private void CloseOpenWindows(params BaseWindow[] skip)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                foreach (BaseWindow baseWindow in Application.Current.Windows.OfType<BaseWindow>().Except(skip).ToList())
                {
                    CloseWindow(baseWindow);

                    if (_openWindows.Contains(baseWindow))
                        _openWindows.Remove(baseWindow);
                }
            });
        }

        /// <summary>
        /// Hidden windows are left alone and not notified; visible ones get OnNavigatedFrom before
        /// they close.
        /// </summary>
        private void CloseWindow(BaseWindow baseWindow)
        {
            if (!baseWindow.IsVisible)
                return;

            baseWindow.OnNavigatedFrom();
            baseWindow.Close(CloseBehavior.CloseWindow);
        }

        /// <summary>
        /// The service is subscribed before it starts, so user changes raised after Start reach it.
        /// </summary>
        private void StartAnalytics()
        {
            CurrentUserChanged += GetAnalyticsService().UserDidChange;
            GetAnalyticsService().Start();
        }

        #endregion

        #region Request File

        /// <summary>
        /// When a custom random file is set, the FileRandom built from it replaces the global
        /// random implementation even when its capacity is low, where it only warns. Any exception
        /// while loading shows an error and leaves the existing implementation in place.
        /// </summary>
        private void VerifyRandomImplementation()
        {
            if (!string.IsNullOrWhiteSpace(GetPathToCustomRandomFile()))
            {
                try
                {
                    var fileRandom = new FileRandom(GetPathToCustomRandomFile()); // FileRandom
                    if (fileRandom.IsCapacityLow())
                    {
                        _secNotifyIcon.ShowNotification(
                            SecStrings.DESC_LowLevelOfRandBytes,
                            SecStrings.MSG_CustomKeysLowBytesLeft,
                            ToolTipIcon.Warning,
                            false
                        ); // _secNotifyIcon.ShowNotification
                    }

                    global::Fenvivia.Common.Cryptography.Random.Implementation = fileRandom;
                }
                catch (Exception randomLoadingError)
                {
                    _secNotifyIcon.ShowNotification(
                        SecStrings.MSG_ErrorLoadingCustomRandomFile,
                        randomLoadingError.Message,
                        ToolTipIcon.Error,
                        false
                    );
                }
            }
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Shows a modal warning with a link to the help page about adding locations.
        /// </summary>
        public void ShowAlreadyEncryptedWarningDialog()
        {
            MessageWindowWithHyperlink.ShowDialog(
                SecStrings.MSG_EncryptedBCFilesNotAllowedInBcDrive,
                SecStrings.LAB_FileTypeNotAllowed,
                SecStrings.MSG_DescriptionHowToAddBcLocationsToAccessEncDataIsFoundHere_COLON,
                Internals.Url_LocationLearnMore,
                SecStrings.LAB_RenteviaSupportCenter,
                SecDialogIcon.Warning); // MessageWindowWithHyperlink.ShowDialog
        }

        /// <summary>
        /// Asks the user how to handle a plain-text file and blocks the caller until an answer or a
        /// 2-minute timeout. It returns false when confirmation is turned off or Delete is chosen,
        /// and true when Protect is chosen or the wait times out. It expects a caller off the UI
        /// thread, because the UI thread has to deliver the button events that release the wait.
        /// </summary>
        public bool ShowPlainTextWarningDialogWindow(string fileName)
        {
            if (GetRenteviaSettings().VolumeSettings.DontConfirmPlaintextOperation)
            {
                return false;
            }

            // Starts as true, so a timeout without any button press returns true.
            bool mustDelete = true;

            // save reference to the window that's created on the UI thread
            PlainTextWarningDialogWindow[] window = { null };

            var resetEvent = new ManualResetEvent(false);

            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                // save the window in window -- needs to be created on UI thread
                window[0] = OpenDialogWindow<PlainTextWarningDialogWindow>(delegate
                {
                    var dialog = new PlainTextWarningDialogWindow(fileName); // PlainTextWarningDialogWindow
                    // continue processing button event
                    dialog.OnProtectFileCompleted += delegate
                    {
                        mustDelete = true;
                        resetEvent.Set();
                    };
                    // swallow button event in abort processing
                    dialog.OnDeleteFileCompleted += delegate
                    {
                        mustDelete = false;
                        resetEvent.Set();
                    };
                    return dialog;
                }); // OpenDialogWindow
            });

            resetEvent.WaitOne(TimeSpan.FromMinutes(2));

            // After a timeout the dialog may still be open; it is closed on the UI thread so it
            // does not outlive the decision already returned.
            if (window[0] != null && window[0].IsVisible)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(delegate
                {
                    // close window
                    window[0].Close();
                }); // DispatcherHelper.CheckBeginInvokeOnUI
            }

            return mustDelete;
        }

        /// <summary>
        /// Does nothing when updates are disabled by configuration or by the user setting; a null
        /// result from UpdateUtils.UpdateRequired means no update, and otherwise the dialog is
        /// shown on the UI thread.
        /// </summary>
        private async void CheckForUpdates(bool userInitiated)
        {
            if (Fenvivia.Common.Configuration.DisableAutomaticUpdates ||
                !DefaultRenteviaSettings.Instance.ApplicationSettings.CheckForUpdates)
            {
                return;
            }

            UpdateInfo updateInfo = await UpdateUtils.UpdateRequired(false);
            if (updateInfo == null)
            {
                return;
            }

            DispatcherHelper.CheckBeginInvokeOnUI(() => ShowUpdateDialog(updateInfo, userInitiated));
        }

        /// <summary>
        /// Run on a separate task by Exit, which awaits it.
        /// </summary>
        private void UnmountVolume()
        {
            GetFileSystemService().UnmountVolume();
        }

        /// <summary>
        /// Closes every registered dialog; removing them from _dialogs is left to
        /// CloseDialogWindow.
        /// </summary>
        private void CantExitWithDialogsOpen()
        {
            // force close
            _dialogs.ForEach(d => d.Close());
        }

        #endregion

        #region WPF

        /// <summary>
        /// Unlike OpenWindow, the window is neither shown nor tracked in _openWindows.
        /// </summary>
        private T CreateWindow<T>(Func<T> factory)
            where T : BaseWindow
        {
            return factory();
        }

        /// <summary>
        /// Registers the window before showing it so CloseWindow&lt;T&gt; can find it; callers
        /// queue this on the UI thread because Show must run there.
        /// </summary>
        private T OpenWindow<T>(Func<T> factory)
            where T : BaseWindow
        {
            var window = factory();
            _openWindows.Add(window);
            window.Show();

            return window;
        }

        /// <summary>
        /// Closes all tracked windows of type T on the UI thread; ToArray snapshots the list
        /// because entries are removed while looping. Hidden windows are dropped from the list
        /// without being closed.
        /// </summary>
        private void CloseWindow<T>()
            where T : BaseWindow
        {
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                foreach (var window in _openWindows.OfType<T>().ToArray())
                {
                    CloseWindow(window);

                    _openWindows.Remove(window);
                }
            });
        }

        /// <summary>
        /// Registering the dialog in _dialogs makes Exit refuse to shut down until it is removed.
        /// </summary>
        private T OpenDialogWindow<T>(Func<T> factory)
            where T : BaseDialogWindow
        {
            var dialog = factory();
            _dialogs.Add(dialog);
            dialog.Show();

            return dialog;
        }

        /// <summary>
        /// Only unregisters the dialog; closing it is up to the caller.
        /// </summary>
        private void CloseDialogWindow(BaseDialogWindow dialog)
        {
            if (_dialogs.Contains(dialog))
            {
                _dialogs.Remove(dialog);
            }
        }

        private void OnSecDetailedException(object sender, SecDetailedExceptionEventArgs eventArgs)
        {
            _secNotifyIcon.ShowNotification(eventArgs.Exception, true);
        }

        /// <summary>
        /// Unpacks the event arguments and hands them to OnPasswordRequired.
        /// </summary>
        private void OnWebViewCredentialsRequired(object sender, WebViewCredentialsArgs eventArgs)
        {
            OnPasswordRequired(eventArgs.StorageType, eventArgs.Uri, eventArgs.CheckUseRedirectUri,
                eventArgs.UseRedirectUri, eventArgs.OnRedirectUriFinished, eventArgs.Cancel);
        }

        /// <summary>
        /// Unpacks the event arguments and hands them to OnBrowserCallbackUrlRequired.
        /// </summary>
        private void OnBrowserCredentialRequired(object sender, BrowserCredentialArgs eventArgs)
        {
            OnBrowserCallbackUrlRequired(eventArgs.StorageType, eventArgs.Uri, eventArgs.Port,
                eventArgs.OnRedirectUriFinished, eventArgs.OnCancel);
        }

        /// <summary>
        /// Links an account through an in-app web view. If the web view runtime is missing, the
        /// user may open its help link, and cancel is always called before returning; otherwise a
        /// ProviderAuthWindow opens on the UI thread and its Completed event feeds
        /// onRedirectUriFinished.
        /// </summary>
        private void OnPasswordRequired(AuthenticatorType storageType, string uri, Func<string, bool> checkUseRedirectUri,
            Func<string, string> useRedirectUri, Action<string> onRedirectUriFinished,
            Action cancel)
        {
            try
            {
                BCApp.WebView2Configuration.ThrowIfRuntimeIsNotInstalled();
            }
            catch (BCApp.WebView2RuntimeRecoveryException e)
            {
                if (MessageWindow.ShowWarning(e.Message, e.Title, e.RecoverySuggestion, e.Source,
                        SecStrings.LAB_Cancel))
                {
                    Launcher.LaunchWebsite(e.HelpLink);
                }

                cancel();
                return;
            }

            DispatcherHelper.CheckBeginInvokeOnUI(() => OpenWindow<ProviderAuthWindow>(() =>
            {
                ProviderAuthWindow providerAuthWindow = new ProviderAuthWindow(storageType, uri, CloseWindow)
                {
                    CheckUseRedirectUri = checkUseRedirectUri,
                    UseRedirectUri = useRedirectUri
                };
                providerAuthWindow.Completed += onRedirectUriFinished; // Event Subscription
                return providerAuthWindow;
            }));
        }

        /// <summary>
        /// Links an account through the system browser: a local HTTP listener waits for the
        /// redirect, a wait dialog is shown, and then the browser opens the sign-in URI. The
        /// listener is started before the browser, so the redirect cannot arrive before anything
        /// listens.
        /// </summary>
        private void OnBrowserCallbackUrlRequired(AuthenticatorType storageType, string uri, int port,
            Action<string> onRedirectUriFinished, Action onCancel)
        {
            CancellationTokenSource cancellationTokenSourceStopAuthentication =
                new CancellationTokenSource(); // CancellationTokenSource

            WebServer.Stop();
            WebServer.Start(
                string.Format("http://+:{0}/", port),
                delegate(HttpListenerContext httpListenerContext) // WebServer.Start
                {
                    // Requests that do not come from the local machine are aborted without
                    // reaching the callback.
                    if (!httpListenerContext.Request.IsLocal)
                    {
                        httpListenerContext.Response.Abort();
                        return;
                    }

                    // RawUrl is the path and query of the redirect request, and it is what the
                    // caller receives as the redirect URI.
                    string redirectUri = httpListenerContext.Request.RawUrl;

                    // showing success message
                    byte[] msgViewContent =
                        GetContentFromMessageWindow(storageType, null);
                    // The success page is sent first and the response closed afterwards; both are
                    // queued on the UI thread in that order.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        httpListenerContext.SendResponse(HttpStatusCode.OK,
                            msgViewContent)); // DispatcherHelper.CheckBeginInvokeOnUI

                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        httpListenerContext.Response.Close(new byte[0], true)); // DispatcherHelper.CheckBeginInvokeOnUI

                    // close the message window
                    cancellationTokenSourceStopAuthentication
                        .Cancel(false); // CancellationTokenSource.Cancel

                    // continue on next main window interaction
                    Action<string> origOnRedirectUriFinished = onRedirectUriFinished;
                    // Wraps the callback so the final call is dispatched to the UI thread.
                    onRedirectUriFinished =
                        url => DispatcherHelper
                            .CheckBeginInvokeOnUI(() => origOnRedirectUriFinished(url)); // DispatcherHelper.CheckBeginInvokeOnUI
                    DispatcherHelper.CheckBeginInvokeOnUI(() => onRedirectUriFinished(redirectUri));
                },
                delegate(Exception exception)
                {
                    // close the message window
                    cancellationTokenSourceStopAuthentication
                        .Cancel(false); // CancellationTokenSource.Cancel

                    // request to enter code manually
                    Action<string> continueOnUI = url =>
                        DispatcherHelper
                            .CheckBeginInvokeOnUI(() => onRedirectUriFinished(url)); // DispatcherHelper.CheckBeginInvokeOnUI
                    // A listener error closes the wait dialog and opens an auth window with an
                    // empty URI, whose Completed result is passed on through the UI thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        OpenWindow<ProviderAuthWindow>(() =>
                        {
                            ProviderAuthWindow providerAuthWindow =
                                new ProviderAuthWindow(storageType, "", CloseWindow); // ProviderAuthWindow
                            providerAuthWindow.Completed += continueOnUI.Invoke; // Event Subscription
                            return providerAuthWindow;
                        }));
                }); // WebServer.Start

            // If the error handler already cancelled the token during Start, neither the wait
            // dialog nor the browser is opened.
            if (cancellationTokenSourceStopAuthentication.Token
                .IsCancellationRequested) // CancellationTokenSource.Token
            {
                return;
            }

            CancellationToken stopAuthenticationCancellationToken =
                cancellationTokenSourceStopAuthentication.Token; // CancellationToken 
            // The wait dialog's cancel button cancels the same token that a successful redirect
            // cancels, so either one closes the dialog.
            OpenMessageWindow(
                storageType,
                () => cancellationTokenSourceStopAuthentication.Cancel(false),
                stopAuthenticationCancellationToken); // OpenMessageWindow

            // then open the url in the browser
            Launcher.LaunchWebsite(uri);
        }

        /// <summary>
        /// Builds the HTML sent back to the browser: the template read from the assembly folder
        /// gets the stylesheet URL, icon, title and description in placeholders 0 to 3. On success
        /// the description names the provider; otherwise the exception message is escaped with
        /// SecurityElement.Escape before it is placed in the page.
        /// </summary>
        private byte[] GetContentFromMessageWindow(
            AuthenticatorType storageType,
            Exception exception)
        {
            string authenticationResponsePage = File.ReadAllText(Path.Combine(
                EnvironmentUtils.GetAssemblyFolder(),
                SecResources.Server.Url_AuthenticationResponsePage
            ));

            string icon;
            string title;
            string description;

            if (exception == null)
            {
                icon = SecResources.Server.Url_AuthenticationIconSuccess;
                title = SecStrings.LAB_SuccessfullyLinked;
                string providerName = AuthenticatorTypeHelper.GetDisplayName(storageType);
                description = string.Format(EnvironmentUtils.CurrentCulture,
                    SecStrings.DESC_RenteviaSuccessfullyLinkedXAccount, providerName); // string.Format
            }
            else
            {
                icon = SecResources.Server.Url_AuthenticationIconSuccess;
                title = SecStrings.LAB_LinkingFailed;
                description = SecurityElement.Escape(exception.Message);
            }

            return string.Format(EnvironmentUtils.CurrentCulture, authenticationResponsePage,
                    SecResources.Server.Url_AuthenticationCss,
                    icon, title, description) // string.Format
                .GetBytes(); // StringExtensions.GetBytes
        }

        #endregion

        #region INavigationController

        /// <summary>
        /// Builds an encrypted share link and navigates to the share view with the key and the data
        /// as separate base64url strings. If the web view runtime is missing, only the warning is
        /// shown and nothing is shared.
        /// </summary>
        public void OnSharePublicLink(ShareableData shareableData, string authCode)
        {
            try
            {
                BCApp.WebView2Configuration.ThrowIfRuntimeIsNotInstalled();
            }
            catch (BCApp.WebView2RuntimeRecoveryException e)
            {
                if (MessageWindow.ShowWarning(e.Message, e.Title, e.RecoverySuggestion, e.Source,
                        SecStrings.LAB_Cancel))
                {
                    Launcher.LaunchWebsite(e.HelpLink);
                }

                return;
            }

            // The plaintext is the public-link URL followed by the URL-escaped base64 of the
            // shareable data and, when an auth code is given, the query parameter with the escaped
            // code.
            string baseShareableDataAsBase64 = Uri.EscapeDataString(shareableData.ConvertToBase64());
            string uriString = PublicLinkUrl + baseShareableDataAsBase64;
            if (authCode != null)
            {
                string authCodeEscaped = Uri.EscapeDataString(authCode);
                uriString = uriString + AuthCodeQueryParam + authCodeEscaped;
            }

            byte[] uriStringBytes = Encoding.UTF8.GetBytes(uriString);

            // A new AES key is created for every link, and encryption uses CBC with PKCS7 padding
            // through EncryptAuthenticated.
            IAesKey key = GetEncryptionService().CreateAesKey();
            ISecAesCryptoServiceProvider csp = CryptoServiceProviderFactory.Create(key, CipherMode.CBC, PaddingMode.PKCS7);

            byte[] encryptedBytes = csp.EncryptAuthenticated(uriStringBytes);

            // The result is the IV followed by the ciphertext; for example a 16-byte IV and 48
            // bytes of ciphertext give a 64-byte buffer, IV at offset 0 and ciphertext at offset
            // 16.
            byte[] publicLink = new byte[encryptedBytes.Length + csp.Iv.Length];
            Buffer.BlockCopy(csp.Iv, 0, publicLink, 0, csp.Iv.Length);
            Buffer.BlockCopy(encryptedBytes, 0, publicLink, csp.Iv.Length, encryptedBytes.Length);

            string encryptedDataBase64 = Base64.ToBase64UrlString(publicLink);
            string cryptoKeyBase64 = Base64.ToBase64UrlString(key.Bytes);

            Navigate(this, ShareSecurePublicLinkNavigationArgs.Create(cryptoKeyBase64, encryptedDataBase64));
        }
        
        /// <summary>
        /// Pairs each virtual path with the valid desktop location for its relative path, keeps the
        /// input order, and drops paths that have no valid location.
        /// </summary>
        private static IList<(IDesktopLocation, VirtualPath)> TransformVirtualPaths(IList<VirtualPath> virtualPaths)
        {
            List<(IDesktopLocation location, VirtualPath virtualPath)> virtualPathsWithDesktopLocation =
                new List<(IDesktopLocation location, VirtualPath virtualPath)>();
            foreach (VirtualPath virtualPath in virtualPaths)
            {
                IDesktopLocation desktopLocation =
                    DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(virtualPath.Relative);

                if (desktopLocation != null)
                {
                    virtualPathsWithDesktopLocation.Add((desktopLocation, virtualPath));
                }
            }

            return virtualPathsWithDesktopLocation;
        }

        /// <summary>
        /// Downloads the selected on-demand files, unless a provider that cannot download on demand
        /// is involved.
        /// </summary>
        public void OnDownloadOnDemand(IList<VirtualPath> virtualPaths)
        {
            IList<(AbstractProviderLoader provider, VirtualPath virtualPath)> providerWithVirtualPaths =
                TransformVirtualPaths(virtualPaths)
                    .Where(vp => vp.Item1 != null)
                    .Select(vp => (vp.Item1.Provider, vp.Item2))
                    .ToList();

            // The first provider that cannot download on demand sends the user to the "not
            // supported" dialog; when there is none, the tuple default yields a null Item1 and the
            // bulk download below starts.
            AbstractProviderLoader firstUnsupportedProviderLoader = providerWithVirtualPaths
                .FirstOrDefault(p => p.provider != null && !p.provider.DownloadOnDemandFilesSupported)
                .Item1;
            // One unsupported provider blocks the whole batch: for three paths where one belongs
            // to such a provider, the dialog names that provider and none of the three is
            // downloaded.
            if (firstUnsupportedProviderLoader != null)
            {
                OnDownloadOnDemandNotSupported(firstUnsupportedProviderLoader.GetDisplayName());
            }
            else
            {
                OnDownloadOnDemand(providerWithVirtualPaths, false, true);
            }
        }

        /// <summary>
        /// Runs the download bulk operation on the UI thread. In async mode no event is created, so
        /// the method returns the initial true at once; otherwise it blocks until Finished reports
        /// success. Analytics are tracked only for runs that were not canceled.
        /// </summary>
        public bool OnDownloadOnDemand(IList<(AbstractProviderLoader, VirtualPath)> virtualPathsWithProvider,
            bool quiet, bool async)
        {
            bool result = true;
            var ev = async ? null : new ManualResetEvent(false);
            var bulkOperation =
                new DownloadOnDemandOnlineOnlyFilesBulkOperation(virtualPathsWithProvider, quiet);
            bulkOperation.Finished += (s, e) =>
            {
                result = e.Result.Success;
                if (!e.Result.Canceled)
                {
                    Fenvivia.Common.Analytics.Activity.TrackAlways(e.Result.ToOfflineModeActivity());
                }

                ev?.Set();
            };
            DispatcherHelper.CheckBeginInvokeOnUI(bulkOperation.Start);
            // With async false this waits without a timeout for the Finished handler, so it
            // expects to be called off the UI thread that runs the operation.
            ev?.WaitOne();
            return result;
        }

        /// <summary>
        /// Shows the exception message in an error dialog on the UI thread.
        /// </summary>
        public void OnDownloadOnDemandFailed(Exception exception)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                MessageWindow
                    .Show(
                        exception.Message,
                        SecStrings.LAB_Error,
                        SecDialogIcon.Error
                    );
            });
        }

        /// <summary>
        /// The "show original" label is formatted first and then embedded in the description, so
        /// both texts name the same provider.
        /// </summary>
        public void OnDownloadOnDemandNotSupported(string providerName)
        {
            string stripeName =
                string.Format(EnvironmentUtils.CurrentCulture, SecStrings.LAB_ShowOriginalInX, providerName);
            
            string informationHeadline = string.Format(EnvironmentUtils.CurrentCulture,
                SecStrings.MSG_CannotPermanentlyDownloadFileMissingFunctionality,
                providerName);
            string informationDescription = string.Format(EnvironmentUtils.CurrentCulture,
                SecStrings.MSG_UseShowOriginalPermanentlyDownloadFile, stripeName, providerName);
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                MessageWindow
                    .Show(
                        informationHeadline,
                        SecStrings.LAB_OnDemandFiles,
                        SecDialogIcon.Info,
                        informationDescription
                    ); // MessageWindow.Show
            });
        }
        
        /// <summary>
        /// Asks on the UI thread whether the provider account may be linked and blocks the caller,
        /// with no timeout, until the answer is set.
        /// </summary>
        public bool IsAccountLinkingAllowed(AuthenticatorType storageType)
        {
            ManualResetEvent manualResetEvent = new ManualResetEvent(false);
            bool result = false;
            string name = Fenvivia.Common.Storage.Declaration.AuthenticatorTypeHelper.GetDisplayName(storageType);
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                result = MessageWindow.ShowQuestion(
                    string.Format(EnvironmentUtils.CurrentCulture,
                        SecStrings.DESC_IfYouWantTransferFilesWithWhisplyBCNeedsAccessToX, name),
                    string.Format(EnvironmentUtils.CurrentCulture, SecStrings.LAB_AccessToXRequired, name),
                    string.Format(EnvironmentUtils.CurrentCulture, SecStrings.DESC_DoYouWantToLinkXToBC, name));
                manualResetEvent.Set();
            });
            manualResetEvent.WaitOne();
            return result;
        }

        /// <summary>
        /// Shows the modal wait dialog for browser sign-in; it closes when the token is cancelled
        /// or when the user presses Cancel, which also runs onCancelled.
        /// </summary>
        private void OpenMessageWindow(AuthenticatorType storageType, Action onCancelled,
            CancellationToken stopAuthenticationCancellationToken)
        {
            MessageWindow waitWindow = null;
            // The callback is registered before the window exists; if the token fires first, the
            // null-conditional skips the close.
            stopAuthenticationCancellationToken.Register(delegate { DispatcherHelper.CheckBeginInvokeOnUI(delegate { waitWindow?.Close(); }); });
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                waitWindow = MessageWindow.CreateGenericDialog(
                    string.Format(
                        EnvironmentUtils.CurrentCulture,
                        SecStrings.TEXT_SignWithYourXAccountToEnableFeatureMakeSure,
                        Fenvivia.Common.Storage.Declaration.AuthenticatorTypeHelper.GetDisplayName(storageType)
                    ),
                    SecStrings.LAB_AuthorizeInBrowser,
                    SecDialogIcon.Info,
                    SecStrings.LAB_Cancel,
                    new RelayCommand(delegate
                    {
                        waitWindow?.Close();
                        onCancelled();
                    }, false)
                );
                // Clearing Topmost keeps the dialog from staying above other windows, such as the
                // browser opened afterwards.
                waitWindow.Topmost = false;
                waitWindow.ShowDialog();
            });
        }

        #endregion

        #region NotifyIcon

        /// <summary>
        /// Reports whether a path is synchronized. The optional online check first looks up the
        /// location item for the converted path and, when it is not found, waits 2 seconds,
        /// cancellable through ctsForOnlineCheck. Paths outside any valid location count as
        /// synchronized; otherwise the shell extension is asked over its pipe, and only a
        /// SYNCHRONIZED reply gives true.
        /// </summary>
        public bool IsItemSynchronized(string physicalPath, bool additionalOnlineCheck = false,
            CancellationTokenSource ctsForOnlineCheck = null)
        {
            if (additionalOnlineCheck)
            {
                try
                {
                    GetLocationService().MobileLocationItemForPath(GetPathConverterService().ToPhysicalPath(physicalPath), ctsForOnlineCheck); // LocationService.MobileLocationItemForPath
                }
                catch (ResourceNotFoundException)
                {
                    Task.Delay(2000, ctsForOnlineCheck.Token).Wait(); // Task.Wait
                }
            }

            IDesktopLocation desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalPath); // DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath
            if (desktopLocation == null)
                return true;
            IPCMessage.ShellExt.SynchronizeRequest request = new IPCMessage.ShellExt.SynchronizeRequest
            {
                PathToSyncClient = desktopLocation.FolderName,
                RenteviaPathToLocationItem = physicalPath
            };
            return ShellExtPipeAppClient.Instance.Send(request) == IPCMessage.ShellExt.SynchronizeResponse.SYNCHRONIZED;
        }

        /// <summary>
        /// Navigates to the "not supported" view with the list of providers that support secure
        /// public links, so the user sees the alternatives.
        /// </summary>
        public void OnShareAccountNotSupported(string providerName, bool isProvider)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                Navigate(this,
                    SharePublicLinkNotSupportedEventArgs.Create(providerName, isProvider,
                        AbstractProviderLoader.GetProviders() // SharePublicLinkNotSupportedEventArgs.Create
                            .Where(provider => provider
                                .ShareSecurePublicLinkSupported) // AbstractProviderLoader.GetProviders
                            .ToList())); // ToList()
            });
        }

        /// <summary>
        /// The error dialog uses the file name as its title.
        /// </summary>
        public void OnFailedToShareLink(string fileName)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                MessageWindow
                    .Show(
                        SecStrings.DESC_FailedToShareThisObject,
                        fileName,
                        SecDialogIcon.Error
                    ); // MessageWindow.Show
            });
        }

        public void OnFailedToGenerateLink(int failedEntriesCount)
        {
            // Every file got its link: nothing to tell.
            if (failedEntriesCount == 0)
                return;

            // The failure count goes into the detail line; for 3 failures LAB_XFiles is formatted
            // with 3.
            DispatcherHelper.CheckBeginInvokeOnUI(delegate
            {
                MessageWindow
                    .Show(
                        SecStrings.LAB_OperationFailed,
                        SecStrings.LAB_Error,
                        SecDialogIcon.Error,
                        string.Format(EnvironmentUtils.CurrentCulture, SecStrings.LAB_XFiles, failedEntriesCount)
                    ); // MessageWindow.Show
            });
        }

        #endregion
    }
}
