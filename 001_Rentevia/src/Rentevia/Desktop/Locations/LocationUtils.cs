using System;
using System.Linq;
using Rentevia.Common.IO;
using Fenvivia.Common;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Names the folders that the locations get on the drive, so that no two have the same name.
    /// </summary>
    public static class LocationUtils
    {
        public const string NameSeperator = " - ";

        /// <summary>
        /// The folder's own name; when another of the given paths has the same name, the names of
        /// the parent folders are put in front until it differs, e.g. "Work - Docs".
        /// </summary>
        public static string GetCollisionFreeFolderName(string path, string[] otherPaths)
        {
            var name = GetFolderName(path);
            var others = otherPaths ?? Array.Empty<string>();
            var parent = Path.GetDirectoryName(path);

            while (others.Any(other => GetFolderName(other).CaseInsensitiveEquals(name)) && !string.IsNullOrEmpty(parent))
            {
                name = GetFolderName(parent) + NameSeperator + name;
                var grandParent = Path.GetDirectoryName(parent);
                parent = grandParent == parent ? null : grandParent;
            }

            return name;
        }

        /// <summary>
        /// The folder's own name, numbered "Name (2)", "Name (3)" … when one of the existing names
        /// already has it. False when the path gives no usable name.
        /// </summary>
        public static bool TryGetCollisionFreeFolderName(string path, string[] existingFolderNames, out string folderName)
        {
            folderName = null;
            var name = GetFolderName(path);
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            var existing = existingFolderNames ?? Array.Empty<string>();
            var candidate = name;
            for (var i = 2; existing.Any(x => x.CaseInsensitiveEquals(candidate)); i++)
            {
                candidate = $"{name} ({i})";
            }

            folderName = candidate;
            return true;
        }

        private static string GetFolderName(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            var name = Path.GetFileName(path.TrimEnd(Path.PathSeparatorChars));
            // A drive root has no name of its own, so it is named after its drive.
            return string.IsNullOrEmpty(name) ? Path.ReplaceInvalidFilenameChars(DriveUtils.GetFolderNameForDrive(path), '-') : name;
        }
    }
}
