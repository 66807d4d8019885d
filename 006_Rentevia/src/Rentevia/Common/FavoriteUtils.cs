/*
 * Creates or deletes a Windows shortcut in the user's Explorer favorites (Links) folder that
 * points at a given drive path, using the Windows Script Host COM shortcut API. Both public
 * methods get the shortcut's location from GetFilePath, so they act on the same file, and both log
 * any exception instead of throwing it.
 */
using System;
using System.Drawing.Imaging;
using Rentevia.Core.Annotations;
using IWshRuntimeLibrary;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Common
{
    public static class FavoriteUtils
    {
        public static void AddWindowsExplorerFavorite(string drivePath)
        {
            try
            {
                // The icon comes from the running program's entry executable, turned into a full
                // path when assigned below.
                var iconPath = EnvironmentUtils.GetEntryAssemblyExeFile();
                var lnk = GetFilePath();

                var shell = new WshShell();
                // The cast to IWshShortcut exposes TargetPath and IconLocation; nothing reaches
                // disk until Save is called.
                var shortcut = (IWshShortcut)shell.CreateShortcut(lnk);
                shortcut.TargetPath = Path.EnsureEndingPathSeparator(drivePath);
                shortcut.IconLocation = new System.IO.FileInfo(iconPath).FullName;
                shortcut.Save();
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("[{0}] {1}", nameof(FavoriteUtils), "Failed to add Windows Explorer favorite");
                Log.FileSystem.Error(e);
            }
        }

        [NotNull]
        private static string GetFilePath()
        {
            // Taking the directory name of the Favorites path gives the user profile folder, whose
            // Links subfolder holds the Explorer favorites.
            var favorites = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
            // The fixed file name means each add targets the same single shortcut per user.
            var filePath = Path.Combine(new[] { favorites, "Links", "Rentevia Drive.lnk" });
            return filePath;
        }

        public static void RemoveWindowsExplorerFavorite()
        {
            try
            {
                var filePath = GetFilePath();
                // Because existence is checked first, removing when no shortcut exists does
                // nothing and logs nothing.
                var exists = File.Exists(filePath);

                if (exists)
                {
                    File.Delete(filePath, false);
                }
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("[{0}] {1}", nameof(FavoriteUtils), "Failed to remove Windows Explorer favorite");
                Log.FileSystem.Error(e);
            }
        }
    }
}
