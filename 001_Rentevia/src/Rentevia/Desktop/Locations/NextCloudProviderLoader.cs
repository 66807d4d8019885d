/*
 * Reuses the ownCloud config parsing for the Nextcloud client. Paths are read only while a process
 * named nextcloud is running, from the roaming config first and from the local config if that
 * yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    public class NextCloudProviderLoader : OwnCloudProviderLoader
    {
        private readonly Identifier id = ProviderIds.NextCloud;
        public override Identifier Ids => id;

        private string NextCloudFilesConfig()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), Name, Name.ToLower() + ".cfg");
        }

        private string NextCloudClientConfig()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ApplicationData), Name, Name.ToLower() + ".cfg");
        }

        public override bool IsSyncAppRunning() => Process.GetProcessesByName("nextcloud").Length != 0;

        public override List<string> GetPaths()
        {
            if (!IsSyncAppRunning())
            {
                return null;
            }

            // A null from the first config, caused by a missing file or no existing folder, falls
            // through to the second config.
            return GetPathFromConfig(NextCloudClientConfig()) ?? GetPathFromConfig(NextCloudFilesConfig());
        }
    }
}
