/*
 * Lists a backup client's synced folders from a tab-separated shared file, trying local
 * application data first and then roaming application data. Each line's last field is taken as a
 * folder path. GetName keeps the common default folder name as is and prefixes the provider name
 * to any other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.Extensions;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class SpiderOakProviderLoader : AbstractProviderLoader
    {
        public SpiderOakProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.SpiderOak;

        public override bool SyncStatusEnabled => false;

        public override bool SupportsMultipleLocations => true;

        public override string GetName(string path)
        {
            // all installations of spideroak use the same name mapped to the folder "My Computer" https://support.spideroak.net/hc/en-us/articles/204150689-Is-it-Always-Called-My-Computer-
            var id = Path.GetFileName(path);
            // The comparison ignores case: a folder my computer keeps its name, while Laptop
            // becomes the provider name, a dash and Laptop.
            var name = id.CaseInsensitiveEquals("My Computer") ? id : $"{this.Name} - {id}";

            return name;
        }

        public override List<string> GetPaths()
        {
            var appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Mutable\shared");
            var localAppDataPath = Path.Combine(AbstractProviderLoader.LocalApplicationDataPath, @"SpiderOakONE\shared");

            List<string> paths;

            // local application data
            if (TryGetPaths(localAppDataPath, out paths))
            {
                return paths;
            }

            // standard
            if (TryGetPaths(appDataPath, out paths))
            {
                return paths;
            }

            return null;
        }

        private bool TryGetPaths(string filePath, out List<string> paths)
        {
            try
            {
                // Each line is split on tabs and its last field kept, so x\tC:\Data yields
                // C:\Data, and a line without a tab is kept whole; the directories are not
                // checked.
                paths = System.IO.File.ReadAllLines(filePath).Select(line => line.Split('\t').LastOrDefault()).ToList();
            }
            catch (Exception)
            {
                // A missing or unreadable file counts the same as an empty one.
                paths = null;
            }

            // Success needs at least one line, so an empty file lets the caller try the next
            // location.
            return paths != null && paths.Count > 0;
        }
    }
}
