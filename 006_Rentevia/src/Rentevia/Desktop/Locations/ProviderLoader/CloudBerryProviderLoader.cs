/*
 * Reports CloudBerry drive locations by reading every site-settings value from an XML settings
 * file under the common application data folder. Each non-empty value becomes a
 * "\\cloudberry"-prefixed path. Names combine the volume label of a network or removable drive
 * with the path's first character.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rentevia.Common.IO;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class CloudBerryProviderLoader : AbstractProviderLoader
    {
        public CloudBerryProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.CloudBerry;

        public override bool SupportsMultipleLocations => true;

        public override bool SyncStatusEnabled => false;

        public override byte[] GetVirtualDesktopIniContent()
        {
            // The returned bytes hold a desktop.ini-style section that sets ConfirmFileOp to 0.
            return "[.ShellClassInfo]\r\nConfirmFileOp=0".GetBytes();
        }

        public override string GetName(string path)
        {
            var firstCloudDriveLabel = DriveUtils.GetVolumeLabel(path, DriveType.Network, DriveType.Removable);

            // The path must be non-empty, because its first character is read directly.
            var name = $"{firstCloudDriveLabel} ({path[0]})";
            return name;
        }

        public override List<string> GetPaths()
        {
            try
            {
                const string siteNodeXPath = "//Drive/RemoteLocation/SiteSettings/value";

                var file = Fenvivia.Common.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "CloudBerry",
                    "Drive",
                    "DriveSettings.xml");

                if (!System.IO.File.Exists(file))
                {
                    return null;
                }

                var result = new List<string>();

                var document = new System.Xml.XmlDocument();
                // With a null resolver, DTDs and other external resources referenced by the file
                // are not fetched while it loads.
                document.XmlResolver = null;
                document.Load(file);

                var roots = document.SelectNodes(siteNodeXPath);

                foreach (System.Xml.XmlNode root in roots)
                {
                    var rootInnerText = root.InnerText;
                    if (!string.IsNullOrEmpty(rootInnerText))
                    {
                        // The inner text is appended with no separator: "\Docs" becomes
                        // "\\cloudberry\Docs". Unlike the other loaders, no existence check is
                        // made here.
                        result.Add($@"\\cloudberry{rootInnerText}");
                    }
                }

                if (result.Count == 0)
                {
                    // No usable values return null, the same as a missing file, so callers see a
                    // single "nothing found" value.
                    return null;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Malformed XML or an unreadable file ends here, where it is logged and null is
                // returned.
                Log.Settings.Error($"Failed to read {this.Name} path.");
                Log.Settings.Error(ex);
                return null;
            }
        }
    }
}
