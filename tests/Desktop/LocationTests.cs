using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvivia.Common;
using Rentevia.Core;
using Rentevia.Core.Dao;
using Rentevia.Core.Exceptions;
using Rentevia.Desktop.Locations;
using Xunit;

namespace Rentevia.Tests.Desktop
{
    // The drive test changes the shared drive-letter setting, which AddCustomDesktopLocation reads.
    [Collection(KeyServer.ProgramServices.Name)]
    public class LocationTests
    {
        static LocationTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
#pragma warning disable CS0618 // created as LocationService does, without the drive's path converter
            DesktopLocationManager.Init(DefaultRenteviaSettings.Instance, new DaoFactory().MobileLocationDao, null);
#pragma warning restore CS0618
        }

        [Fact]
        public void APolicyPathsDosStarMatchesARunAndItsDosQuestionMarkOneCharacter()
        {
            // Windows sends "<" (DOS_STAR) and ">" (DOS_QM) in masks such as <.txt.
            foreach (Func<string, string, bool> isMatch in new Func<string, string, bool>[] { Rentevia.Desktop.WildcardMatcher.IsMatch, global::WildcardMatcher.IsWildcardMatch })
            {
                Assert.True(isMatch("<.txt", "report.txt"));
                Assert.True(isMatch("a>.txt", "ab.txt"));
                Assert.False(isMatch("a>.txt", "abc.txt"));
            }
        }

        [Fact]
        public void ACustomLocationIsAddedListedDisabledAndRemoved()
        {
            var manager = DesktopLocationManager.Instance;
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "location-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Assert.Throws<AddDesktopLocationFolderNotFoundException>(() => manager.AddCustomDesktopLocation(Path.Combine(folder, "missing"), true));

                manager.RefreshLocations(3, new List<string>(), new List<string>(), true);
                manager.AddCustomDesktopLocation(folder, true);
                var location = manager.StoredDesktopLocations.Single(l => l.Path == folder);
                Assert.False(location.IsProvider);
                Assert.True(location.Enabled);
                Assert.Throws<AddDesktopLocationFolderAlreadyExistsException>(() => manager.AddCustomDesktopLocation(folder, true));
                Assert.Throws<AddDesktopLocationFolderIsParentFolderOfExistingException>(() => manager.AddCustomDesktopLocation(Path.GetDirectoryName(folder), true));

                location.Disable();
                Assert.False(manager.StoredDesktopLocations.Single(l => l.Path == folder).Enabled);
                Assert.DoesNotContain(location, manager.ValidDesktopLocations);

                try
                {
                    manager.RemoveDesktopLocation(location);
                }
                catch (MissingMethodException)
                {
                    // Mono has no WPF dispatcher for the notification that follows the removal.
                }
                Assert.DoesNotContain(manager.StoredDesktopLocations, l => l.Path == folder);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
