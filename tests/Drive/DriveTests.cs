using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Declaration;
using Rentevia.Core;
using Rentevia.Core.Shareable;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.Drive
{
    /// <summary>
    /// The encrypted drive through the services as the desktop program creates them (ServicesHolder).
    /// </summary>
    [Collection(KeyServer.ProgramServices.Name)]
    public class DriveTests
    {
        public DriveTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            DefaultRenteviaSettings.Instance.Reset();
            ServicesHolder.Initialize();
            // The program hands in its app object (WPF); the tests hand in one of their own.
            ServicesHolder.InitializeFileSystem(Delegate);
        }

        private static readonly DesktopDelegate Delegate = new DesktopDelegate();

        /// <summary>The answers of the desktop program's app object to the drive: it records what it is told.</summary>
        private class DesktopDelegate : IRenteviaDesktopDelegate
        {
            public readonly List<string> Events = new List<string>();

            public void OnVolumeMounted() => Events.Add("mounted");
            public void OnVolumeUnmounted() => Events.Add("unmounted");
            public void OnMountFailed(Exception exception, int mountAttempts, Action<MountingFailureRecoveryContext> completionHandler)
            {
                Events.Add("mount failed: " + exception.GetType().Name);
                completionHandler(new MountingFailureRecoveryContext());
            }
            public void OnUnmountVolumeFailed(Exception exception, Action<MountingFailureRecoveryContext> completionHandler)
            {
                Events.Add("unmount failed: " + exception.GetType().Name);
                completionHandler(new MountingFailureRecoveryContext());
            }
            public void OnItemFailedToCreateInRoot(string virtualPath, string processName, bool isDirectory) { }
            public void OnProviderRestrictionViolation(ProviderRestrictionViolationException violationException) { }
            public void OnDelayedWriteFailed(string virtualPath) { }
            public void OnFileSystemException(Exception exception, DebugLevel level) { }
            public void OnSharePublicLink(ShareableData shareableData, string authCode) { }
            public bool IsAccountLinkingAllowed(AuthenticatorType storageType) => true;
            public void OnUserWillChange(UserChangedContext userChangedContext) { }
            public void OnUserDidChange(UserChangedContext userChangedContext) { }
            public void OnSettingsChanged() { }
            public void OnRenteviaConnectionStateChanged(ConnectionState connectionState) { }
            public void OnNoLocationDefined() { }
            public void OnSessionEnd() { }
            public void OnSessionStarted() { }
            public void OnBusinessProviderUpgradeRequired(Plan plan, IDesktopLocation location) { }
            public void OnRemountRequired(LocationChangedEventArgs eventArgs) { }
            public void OnLocationMissing(LocationMissingEventArgs eventArgs) { }
        }

        [Fact]
        public void TheDriveIsMountedAndUnmountedAndATakenDriveLetterIsReported()
        {
            InMountedLocation(folder => Assert.True(ServicesHolder.FileSystemService.IsVolumeMounted));
            Assert.False(ServicesHolder.FileSystemService.IsVolumeMounted);
            Assert.Equal(new[] { "mounted", "unmounted" }, Delegate.Events);

            // On Linux the drives are mount points: the root "/" is a taken drive.
            var settings = DefaultRenteviaSettings.Instance.VolumeSettings;
            var driveLetter = settings.DriveLetter;
            settings.DriveLetter = "/";
            try
            {
                Delegate.Events.Clear();
                ServicesHolder.LocationService.MountVolume();
                Assert.False(ServicesHolder.FileSystemService.IsVolumeMounted);
                Assert.Equal(new[] { "mount failed: VolumeDriveLetterInUseException" }, Delegate.Events);
            }
            finally
            {
                settings.DriveLetter = driveLetter;
            }
        }

        /// <summary>Adds a location, mounts the drive as the program does, runs the steps, and unmounts.</summary>
        private static void InMountedLocation(Action<string> steps)
        {
            // A physical path needs a volume separator, as on Windows: the folder's name holds one.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "drive-" + Guid.NewGuid().ToString("N"), "D:", "Dropbox")).FullName;
            var manager = DesktopLocationManager.Instance;
            try
            {
                manager.RefreshLocations(3, new List<string>(), new List<string>(), true);
                manager.AddCustomDesktopLocation(folder, true);
                Delegate.Events.Clear();
                ServicesHolder.LocationService.MountVolume();
                steps(folder);
            }
            finally
            {
                ServicesHolder.LocationService.UnmountVolume();
                try { manager.RemoveDesktopLocation(manager.StoredDesktopLocations.Single(l => l.Path == folder)); }
                catch (MissingMethodException) { } // Mono has no WPF dispatcher for the notification after the removal.
                Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(folder)), true);
            }
        }
    }
}
