/*
 * Reports one fixed folder in the user profile as the sync root when it exists. The desktop.ini
 * content points the folder icon at an icon file under local application data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Helpers;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class WebdeProviderLoader : AbstractProviderLoader
    {
        public WebdeProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.Webde;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => false;

        public override List<string> GetPaths()
        {
            try
            {
                // The folder name is fixed, so only its existence decides detection.
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "WEB.DE Cloud");

                return !Directory.Exists(path) ? null : new List<string> { path };
            }
            catch (Exception)
            {
                // Any failure while building or checking the path means no location.
                return null;
            }
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            // The icon path is absolute and built per user, so it differs between accounts.
            var iconPath = Path.Combine(LocalApplicationDataPath, "WebDECloud", "WEBDE2.ico");
            // IconIndex 0 selects the first icon in the file.
            var content = string.Format("[.ShellClassInfo]\r\nIconFile={0}\r\nIconIndex=0", iconPath).GetBytes();

            return content;
        }
    }
}
