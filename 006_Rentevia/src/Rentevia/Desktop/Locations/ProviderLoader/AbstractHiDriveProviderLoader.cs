/*
 * Derives the paths and display names shared by HiDrive-style loaders that read their root from an
 * SQLite database. Given a single root path, GetNewRootPaths adds the root's "C" subfolder and the
 * one entry under "Users", when those exist. On any error or ambiguity it returns the root list
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using SQLite;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    public abstract class AbstractHiDriveProviderLoader : AbstractSQLiteProviderLoader
    {
        protected AbstractHiDriveProviderLoader()
        {
        }

        protected List<string> GetNewRootPaths(List<string> root)
        {
            try
            {
                var newPaths = new List<string>();
                // The root list must hold at most one entry: SingleOrDefault throws for two or
                // more, and the catch returns root.
                var rootAndCDrive = Path.Combine(root.SingleOrDefault(), "C");
                if (Directory.Exists(rootAndCDrive))
                {
                    newPaths.Add(rootAndCDrive);
                }

                var rootAndUsersDirectory = Path.Combine(root.SingleOrDefault(), @"Users");
                var directoriesInUsersDirectory = Directory.GetFileSystemEntryInfos(rootAndUsersDirectory, recursive: false);

                // For root R, with R\C present and a single directory U1 under R\Users, the result
                // is [R\C, R\Users\U1]. A lone entry that is not a directory adds nothing, and
                // zero entries add nothing.
                switch (directoriesInUsersDirectory.Length)
                {
                    case 1 when Directory.Exists(directoriesInUsersDirectory.SingleOrDefault().FullPath): // Exactly one valid user directory
                        newPaths.Add(directoriesInUsersDirectory.SingleOrDefault().FullPath);
                        break;
                    case int x when x >= 2: // More than one user directory
                        Log.Settings.Error($"Failed to read {this.Name} NewRoot path. Expected < 2 possibilities, found: {directoriesInUsersDirectory.Length}");
                        // Two or more user entries return the original root and drop any "C" path
                        // found above.
                        return root;
                }

                return newPaths.Count > 0 ? newPaths : root;
            }
            catch (Exception ex)
            {
                Log.Settings.Error($"Failed to read {this.Name} NewRoot path.");
                Log.Settings.Error(ex);
                return root;
            }
        }

        public override string GetName(string path)
        {
            var name = path.Contains(@"C:\Users\") ? $"{this.Name} Cloud" : this.Name;
            return name;
        }
    }
}
