/*
 * Turns drive roots and paths into names and types for display and for deciding how to treat a
 * drive. GetFolderNameForDrive builds a label from the volume label, the GetUNCPath result and the
 * path itself. It swallows lookup failures so that a name is still produced. GetDriveType and
 * GetVolumeLabel read DriveInfo, and IsHighLatencyDriveType classifies the resulting DriveType.
 */
using Fenvivia.Common.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Rentevia.Common.IO
{
    public static class DriveUtils
    {
        #region ------- Methods -------
        /// <summary>
        /// Reads the first two characters of the root, such as "D:". A root starting with two
        /// backslashes returns before any WMI query. Otherwise, when WMI reports DriveType 4, the
        /// ProviderName is returned; in any other case the two characters are.
        /// </summary>
        public static string GetUNCPath(DriveInfo drive)
        {
            string driveLetter = drive.RootDirectory.FullName.Substring(0, 2);

            if (driveLetter.StartsWith(@"\\"))
            {
                return driveLetter;
            }
            ManagementObject mo = new ManagementObject();
            mo.Path = new ManagementPath(@"Win32_LogicalDisk.DeviceID=""" + driveLetter + @"""");
            if (Convert.ToUInt32(mo[@"DriveType"]) == 4)
            {
                return Convert.ToString(mo[@"ProviderName"]);
            }

            return driveLetter;
        }

        /// <summary>
        /// Paths that pass the IsUncDrive check are Network without touching DriveInfo. If
        /// DriveInfo throws, the result falls back to Fixed.
        /// </summary>
        public static System.IO.DriveType GetDriveType(string path)
        {
            if (Fenvivia.Common.IO.Path.IsUncDrive(path))
            {
                return DriveType.Network;
            }
            try
            {
                return new DriveInfo(path).DriveType;
            }
            catch (Exception)
            {
                return DriveType.Fixed;
            }
        }

        public static string GetFolderNameForDrive(this string path)
        {
            path = path.TrimEnd(Fenvivia.Common.IO.Path.DirectorySeparatorChar);
            bool isUncDrive = Fenvivia.Common.IO.Path.IsUncDrive(path);
            string folderName = string.Empty;
            // Any exception here leaves folderName as far as it was built; the drive-letter suffix
            // below is still added for non-UNC paths.
            try
            {
                folderName = isUncDrive ? Fenvivia.Common.IO.Path.GetFileName(path) : new DriveInfo(path).VolumeLabel;
                string uncPath = isUncDrive ? path : GetUNCPath(new DriveInfo(path));

                if (NetworkUtils.IsWebDAVPath(uncPath))
                {
                    folderName = Fenvivia.Common.IO.Path.GetFileName(uncPath);
                }

                // For an http(s) endpoint the host part is appended in parentheses, or is used
                // alone when no name was found yet.
                var webDavEndpointMatch = Regex.Match(uncPath, @"^https?://([^/]+)(/?.*)");
                if (webDavEndpointMatch.Success)
                {

                    if (string.IsNullOrWhiteSpace(folderName))
                    {
                        folderName += webDavEndpointMatch.Groups[1].Value;
                    }
                    else
                    {
                        folderName += @" (" + webDavEndpointMatch.Groups[1].Value + @")";
                    }
                }
            }
            catch (Exception)
            {
            }

            // Example: with volume label "Data" on drive D, this gives "Data (D)"; a non-empty
            // last segment "Work" then makes it "Work@Data (D)".
            if (!isUncDrive)
            {
                if (string.IsNullOrWhiteSpace(folderName))
                {
                    folderName += path.Substring(0, 1);
                }
                else
                {
                    folderName += @" (" + path.Substring(0, 1) + @")";
                }

                string directoryName = Fenvivia.Common.IO.Path.GetFileName(path);
                if (!string.IsNullOrWhiteSpace(directoryName))
                {
                    folderName = directoryName + "@" + folderName;
                }
            }

            return folderName;
        }

        /// <summary>
        /// Only CDRom and Network count as high latency.
        /// </summary>
        public static bool IsHighLatencyDriveType(DriveType driveType)
        {
            return new List<DriveType> { DriveType.CDRom, DriveType.Network }.Contains(driveType);
        }
        #endregion
        #region -------- Util Methods ---------
        /// <summary>
        /// Returns the label of the first drive whose root the path starts with and whose type is
        /// listed. The result is null when none matches, including when no types are given.
        /// </summary>
        public static string GetVolumeLabel(this string forPath, params DriveType[] ofDriveTypes)
        {
            return DriveInfo.GetDrives().Where(p => Fenvivia.Common.IO.Path.StartsWithRaw(forPath, p.RootDirectory.FullName) && ofDriveTypes.Contains(p.DriveType)).Select(p => p.VolumeLabel).FirstOrDefault();
        }
        #endregion
    }
}
