/*
 * Finds the provider's sync folder from the syncFolderPath element of an XML settings file in the
 * local application data profile. If that fails (no file, no element, a folder that does not
 * exist, or an exception), it falls back to a provider-named folder in the user profile. It
 * returns null only if that folder is missing too.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class TeamDiskProviderLoader : AbstractProviderLoader
    {
        public TeamDiskProviderLoader()
        {
        }
        public override bool SyncStatusEnabled => true;

        public override int ProviderId => ProviderIds.TeamDisk;

        protected override string Name => "TeamDisk";

        public override string Scheme => "VGVhbURyaXZlMSBTZX{teamdisk}g{everywhere}";

        protected override string ConfigIdentifier => "TeamDisk";

        public override bool SupportsMultipleLocations => false;
        public override List<string> GetPaths()
        {
            try
            {
                string configPath = Path.Combine(LocalApplicationDataPath, CloudProfilePartName, "TeamDrive1", "Connector-Settings.xml");

                if (!File.Exists(configPath))
                {
                    return UserFolderPathList;
                }

                // Setting XmlResolver to null stops Load from resolving external resources that
                // the file refers to.
                var xmlDocument = new XmlDocument { XmlResolver = null };
                xmlDocument.Load(configPath);
                var syncFolderNode = xmlDocument.SelectSingleNode("/settings/syncFolderPath");

                if (syncFolderNode != null)
                {
                    var syncFolderPath = syncFolderNode.InnerText;

                    if (!Directory.Exists(syncFolderPath))
                    {
                        return UserFolderPathList;
                    }

                    return new List<string> { syncFolderPath };
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged as warnings, and control then falls through to the
                // user-profile fallback.
                Log.Settings.Warn(exception);
            }

            return UserFolderPathList;
        }

        private List<string> UserFolderPathList
        {
            get
            {
                var userFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "TeamDisk");

                // Returns null rather than an empty list when the folder does not exist.
                return !Directory.Exists(userFolderPath) ? null : new List<string> { userFolderPath };
            }
        }
    }
}
