/*
 * Reports the user-profile folder iCloudDrive as the single sync root when it exists, with no sync
 * status, and returns null when it is missing or the lookup throws.
 */
using System;
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class iCloudProviderLoader : AbstractProviderLoader
    {
        public iCloudProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.iCloud;

        public override bool SyncStatusEnabled => false;

        public override bool SupportsMultipleLocations => false;

        public override List<string> GetPaths()
        {
            try
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "iCloudDrive");
                return !Directory.Exists(path) ? null : new List<string> { path };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
