using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using SQLite;
using Fenvivia.Common.IO;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    /// <summary>
    /// Class that represents an SpiderOak two hiver Provider loader.
    /// </summary>
    public class SpiderOakProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Name of the hive, root drive.
        /// </summary>
        public const string HiveName = "SpiderOak Hive";

        /// <summary>
        /// Gets the unique identifier of the provider
        /// </summary>
        public override Identifier Ids => ProviderIds.SpiderOak;

        /// <summary>
        /// Gets value indicating whether this provider supports synchronization status checks
        /// </summary>
        public override bool SyncStatusEnabled => false;

        /// <summary>
        /// Gets value indicating whether this provider supports multiple locations
        /// </summary>
        public override bool SupportsMultipleLocations => false;

        /// <summary>
        /// The display name is the last segment of the path, so a drive root path can yield an
        /// empty name.
        /// </summary>
        public override string GetDisplayName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// The HIVE file in local application data is tried first, then the exclude file in roaming
        /// application data. The first that yields at least one existing folder wins, and null
        /// means neither did.
        /// </summary>
        public override List<string> GetPaths()
        {
            string potentialRootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Spideroak", "spideroak2.exclude");
            List<string> result;

            string spideroakDataFileLocation = Path.Combine(LocalApplicationDataPath, "Spideroak", "HIVE");

            if (ProcessDataFile(spideroakDataFileLocation, out result))
            {
                return result;
            }

            if (ProcessDataFile(potentialRootPath, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Determines whether [is valid and sets paths] [the specified potential root path].
        /// </summary>
        /// <param name="potentialRootPath">The potential root path.</param>
        /// <param name="batchResult">Contains the result if everything is valid, or null.</param>
        /// <returns></returns>
        private static bool ProcessDataFile(string potentialRootPath, out List<string> batchResult)
        {
            // Any read or parse failure is logged and treated as no result, so detection of other
            // providers goes on.
            try
            {
                if (!File.Exists(potentialRootPath))
                {
                    batchResult = null;
                    return false;
                }

                var physicalPaths = File.ReadAllLines(potentialRootPath);
                // Cleans each line, filters "Spideroak Hivr" drive and only returns existing drives.
                batchResult = physicalPaths
                    .Select(item => item.Replace(@"/", ""))
                    .Where(drive => !drive.CaseInsensitiveEquals(HiveName))
                    .Where(Directory.Exists)
                    .ToList();
            }
            catch (Exception e)
            {
                Log.ProviderDetection.Error($"Failed to process {nameof(SpiderOakProviderLoader)} data file.", e);
                batchResult = null;
            }
            // An empty list counts as failure, so the caller falls through to the next file
            // instead of returning an empty result.
            return batchResult != null && batchResult.Count > 0;
        }
    }
}
