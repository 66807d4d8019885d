/*
 * Helpers that describe drives for display and filtering. They resolve a drive root to a network
 * path through WMI, classify a path's drive type, build a display name from volume label, share
 * and drive letter, and find a volume label by path prefix. GetFolderNameForDrive uses GetUNCPath
 * for local drives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using Rentevia.Core.Annotations;
using Rentevia.Core.Utilities.Extensions;
using Fenvivia.Common.IO;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Common.IO
{
    public class DriveUtils
    {
        public static string GetUNCPath(DriveInfo drive)
        {
            // Keeps only the first two characters of the root, e.g. "C:" from "C:\". This short
            // form is returned unchanged when it starts with the looked-up prefix or when the WMI
            // value read below is not 4.
            string root = drive.RootDirectory.FullName.Substring(0, 2);

            if (root.StartsWith(ResourceStrings.Lookup(-1056249592)))
            {
                return root;
            }

            var path = new ManagementObject();
            path.Path = new ManagementPath(String.Format(ResourceStrings.Lookup(-1056249583), root));

            return Convert.ToUInt32(path[ResourceStrings.Lookup(-1056249545)]) == 4
                ? Convert.ToString(path[ResourceStrings.Lookup(-1056249529)])
                : root;
        }

        public static DriveType GetDriveType(string path)
        {
            if (Path.IsUncDrive(path))
            {
                return DriveType.Network;
            }

            try
            {
                // If DriveInfo throws for the path, the drive is reported as Fixed instead of the
                // exception propagating.
                return new DriveInfo(path).DriveType;
            }
            catch (Exception)
            {
                return DriveType.Fixed;
            }
        }

        public static string GetFolderNameForDrive(string path)
        {
            // Trailing separators are removed first, so "D:\" becomes "D:" before the DriveInfo
            // and substring calls.
            path = path.TrimEnd(Path.DirectorySeparatorChar);

            bool isNetworkDrive = Path.IsUncDrive(path);

            string folderName = string.Empty;

            try
            {
                folderName = isNetworkDrive ? Path.GetFileName(path) : new DriveInfo(path).VolumeLabel;
                string uncPath = isNetworkDrive ? path : GetUNCPath(new DriveInfo(path));

                var match = Regex.Match(uncPath, ResourceStrings.Lookup(-1056249518));
                // On a match, the regex's first group is appended to the name, alone if no name
                // was found yet and otherwise in parentheses.
                if (match.Success == true)
                {
                    if (string.IsNullOrWhiteSpace(folderName))
                    {
                        folderName += match.Groups[1].Value;
                    }
                    else
                    {
                        folderName += $" ({match.Groups[1].Value})";
                    }
                }
            }
            catch (Exception)
            {
            }

            // Any exception above leaves folderName as far as it was built; a local drive's letter
            // is still added, e.g. label "Data" on "D:" gives "Data (D)" and an empty label gives
            // "D".
            if (!isNetworkDrive)
            {
                if (string.IsNullOrWhiteSpace(folderName))
                {
                    folderName += path.Substring(0, 1);
                }
                else
                {
                    folderName += $" ({path.Substring(0, 1)})";
                }

                var innerFolderPath = Path.GetFileName(path);
                // A non-blank last path segment goes in front as "/" plus the name, with the drive
                // part following directly.
                if (!string.IsNullOrWhiteSpace(innerFolderPath))
                {
                    folderName = $"/{innerFolderPath}{folderName}";
                }
            }

            return folderName;
        }

        /// <remarks>
        /// Drive types with high latency that should be avoided while e.g. auto-refreshing results in a better user experience.
        /// </remarks>
        public static bool IsHighLatencyDriveType(DriveType driveType)
        {
            var highLatencyDriveTypes = new List<DriveType> {DriveType.CDRom, DriveType.Network};
            return highLatencyDriveTypes.Contains(driveType);
        }

        [CanBeNull]
        public static string GetVolumeLabel([NotNull]string forPath, params DriveType[] ofDriveTypes)
        {
            // Takes the first drive whose name is a prefix of forPath and whose type is among the
            // given types, or any type when none are given; returns null when no drive qualifies.
            var volumeLabel = DriveInfo
                .GetDrives()
                .Where(d => forPath.StartsWith(d.Name) && (ofDriveTypes.Length == 0 || ofDriveTypes.Contains(d.DriveType)))
                .Select(o => o.VolumeLabel)
                .FirstOrDefault();

            return volumeLabel;
        }
    }
}
