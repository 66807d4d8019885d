using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvivia.Common;
using Rentevia.Core;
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
        // Its own app object, so what the sessions of other tests still do reaches the shared one.
        private static readonly KeyServer.ProgramServices.DesktopDelegate Delegate = new KeyServer.ProgramServices.DesktopDelegate();

        public DriveTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            DefaultRenteviaSettings.Instance.Reset();
            ServicesHolder.Initialize(Delegate);
        }

        [Fact]
        public void TheDriveIsMountedAndUnmountedAndATakenDriveLetterIsReported()
        {
            InMountedLocation(folder => Assert.True(ServicesHolder.FileSystemService.IsVolumeMounted));
            Assert.False(ServicesHolder.FileSystemService.IsVolumeMounted);
            // A session that an earlier test left behind may try to mount in between: first and last count.
            Assert.Equal(new[] { "mounted", "unmounted" }, new[] { Delegate.Events.First(), Delegate.Events.Last() });

            // On Linux the drives are mount points: the root "/" is a taken drive.
            var settings = DefaultRenteviaSettings.Instance.VolumeSettings;
            var driveLetter = settings.DriveLetter;
            settings.DriveLetter = "/";
            try
            {
                Delegate.Events.Clear();
                ServicesHolder.LocationService.MountVolume();
                Assert.False(ServicesHolder.FileSystemService.IsVolumeMounted);
                Assert.Equal("mount failed: VolumeDriveLetterInUseException", Delegate.Events.First());
            }
            finally
            {
                settings.DriveLetter = driveLetter;
            }
        }

        /// <summary>The conversion's rules; the mapping of a name between drive and location lists folders through AlphaFS.</summary>
        [Fact]
        public void PathsOnTheDriveAreRelativeToItAndRefusedAsLocationPaths()
        {
            var converter = ServicesHolder.PathConverterService;
            var driveLetter = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter;
            var onDrive = converter.ToVirtualPath(driveLetter + @"\Dropbox\notes");
            Assert.Equal(@"\Dropbox\notes", onDrive.Relative);
            Assert.Throws<PathConverterException>(() => converter.ToVirtualPath(@"C:\Dropbox"));
            Assert.Throws<PathConverterException>(() => converter.ToPhysicalPath(onDrive.Absolute));
            Assert.Throws<PathConverterException>(() => converter.ToPhysicalPath(@"Dropbox\notes"));
            Assert.Equal(@"D:\Dropbox\notes", converter.ToPhysicalPath(@"D:\Dropbox\notes").Absolute);
        }

        [Fact]
        public void ADrivePathWithItsLetterInTheOtherCaseIsOnTheDrive()
        {
            var driveLetter = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter;
            var path = ServicesHolder.PathConverterService.ToPathDescriptor(driveLetter.ToLowerInvariant() + @"\Dropbox\notes");
            Assert.Equal(@"\Dropbox\notes", Assert.IsType<Rentevia.Desktop.VirtualPath>(path).Relative);
        }

        /// <summary>The mask of a directory listing on the drive: a star stands for any run of characters.</summary>
        [Fact]
        public void FileMasksWithAStarMatchTheNamesTheyStandFor()
        {
            Assert.Matches(FileSystemUtils.ConvertFileMaskToRegex("*.txt"), "notes.txt");
            Assert.DoesNotMatch(FileSystemUtils.ConvertFileMaskToRegex("*.txt"), "notes.doc");
            Assert.Matches(FileSystemUtils.ConvertFileMaskToRegex("note*"), "notes.txt");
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
