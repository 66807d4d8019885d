using System.Collections.Generic;
using Microsoft.Win32;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    public class YandexDiskProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Gets the unique identifier of the provider
        /// </summary>
        public override Identifier Ids => ProviderIds.YandexDisk;

        /// <summary>
        /// Gets value indicating whether this provider supports synchronization status checks
        /// </summary>
        public override bool SyncStatusEnabled => true;

        /// <summary>
        /// Gets value indicating whether this provider supports multiple locations
        /// </summary>
        public override bool SupportsMultipleLocations => false;

        public override List<string> GetPaths()
        {
            string syncFolder;
            // The Yandex.Disk key is tried first, then Yandex.Disk2 with SyncDirectory and then
            // SyncDirectory2.
            using (var registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Yandex\Yandex.Disk"))
            {
                syncFolder = registryKey?.GetValue("SyncDirectory") as string;
            }

            if (syncFolder == null)
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Yandex\Yandex.Disk2"))
                {
                    if (registryKey == null)
                    {
                        return null;
                    }

                    syncFolder = (registryKey.GetValue("SyncDirectory") ?? registryKey.GetValue("SyncDirectory2")) as string;
                }
            }

            // A null folder also fails here, since Directory.Exists returns false for null.
            if (!Directory.Exists(syncFolder))
            {
                return null;
            }

            return new List<string> { syncFolder };
        }
    }
}
