using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Common.IO;
using Rentevia.Core;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Class that represents an Removable Drive loader.
    /// </summary>
    public class RemovableDriveProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Gets the unique identifier of the provider
        /// </summary>
        public override Identifier Ids => ProviderIds.RemovableDrive;

        /// <inheritdoc/>
        public override Priority ActivationPriority => Priority.VeryLow;

        /// <summary>
        /// Gets value indicating whether this provider supports synchronization status checks
        /// </summary>
        public override bool SyncStatusEnabled => false;

        /// <summary>
        /// Gets value indicating whether this provider supports multiple locations
        /// </summary>
        public override bool SupportsMultipleLocations => true;

        /// <summary>
        /// Gets the content string for virtual desktop.ini
        /// </summary>
        /// <returns>Desktop.ini content string</returns>
        protected override string GetVirtualDesktopIniContentString()
        {
            return "IconResource=removable.ico,0\nLocalizedResourceName=@hardware.cpl,-1002\n";
        }

        public override string GetDisplayName(string path)
        {
            // The letter in brackets is the first character of the path, which assumes a drive
            // root such as "E:\", giving e.g. "USB [E:]".
            var volumeLabel = path.GetVolumeLabel(DriveType.Removable);
            if (string.IsNullOrEmpty(volumeLabel))
            {
                volumeLabel = SecStrings.LAB_RemovableDisk;
            }
            return volumeLabel + " [" + path[0] + ":]";
        }

        public override List<string> GetPaths()
        {
            // When auto-detection is turned off in settings, no removable drive is reported.
            if (!DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectRemovableDrives)
            {
                return null;
            }

            try
            {
                var mappedDriveRoots = RegistryUtils.Network.GetMappedDriveRoots();

                // Removable drives that are also mapped network drive roots are skipped, matched
                // by the drive name such as "E:\".
                var ret = DriveInfo.GetDrives()
                    .Where(drive => drive.DriveType == DriveType.Removable && !mappedDriveRoots.Contains(drive.Name))
                    .Select(drive => drive.Name)
                    .ToList();

                // An empty list becomes null, the same as no detection.
                return !ret.Any() ? null : ret;
            }
            catch (Exception e)
            {
                Log.ProviderDetection.Error(Name + " could not be detected!", e);
                return null;
            }
        }
    }
}
