/*
 * Static helpers for the file system layer: decoding encrypted path segments, turning file masks
 * into regular expressions, classifying process and file names, and listing free drive letters.
 * None of them keeps state. Each works only on its arguments, the configuration singleton or the
 * drives DriveInfo currently reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Core.Annotations;
using Rentevia.Core.Crypt;
using Rentevia.Core.Helper;
using Rentevia.Core.UserManagement;
using Rentevia.Encryption;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.FileSystem
{
    public static class FileSystemUtils
    {
        public static string DecodePath(string path, IUser user, IEncryptionService encryptionService)
        {
            // Each segment is handled on its own, and empty segments are passed back into the join
            // unchanged.
            var parts = Path.Split(path);

            for (var i = 0; i < parts.Length; ++i)
            {
                if (!string.IsNullOrEmpty(parts[i]))
                {
                    // Affixes are stripped before the encryption test, so a segment is tested and
                    // decoded in stripped form and stays stripped even when it is not encrypted.
                    parts[i] = FilenameHelper.RemoveRenteviaAffixesIfRequired(parts[i]);
                    
                    var encrypted = EncryptionService.IsEncryptedFilename(parts[i], encryptionService);
                    if (encrypted)
                    {
                        // A failed decode is swallowed, leaving that one segment still encoded
                        // while the other segments are decoded.
                        try
                        {
                            parts[i] = encryptionService.DecodeName(parts[i], user);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            var decodedPath = Path.Join(parts);

            return decodedPath;
        }

        public static string ConvertFileMaskToRegex(string fileMask)
        {
            // "<.>" becomes a plain dot before escaping, so it ends up matching a literal dot.
            fileMask = fileMask.Replace(@"<.>", ".");

            // Detects a ">" at the end of the mask, ignoring trailing whitespace, and in that case
            // appends a dot to the mask.
            var lastExtensionDotMatch = Regex.IsMatch(fileMask, @"\>(?:\s*)$", RegexOptions.IgnoreCase);
            if (lastExtensionDotMatch)
            {
                fileMask += ".";
            }

            // Traced for "*.txt": escaping gives "\*\.txt", the star becomes ".*", and the anchors
            // make "^.*\.txt$", which must match the whole name.
            var path = Regex.Escape(fileMask);

            path = path.Replace(@">", @".");
            path = path.Replace(@"\*", @".*");
            path = @"^" + path + @"$";

            return path;
        }

        public static bool IsGoogleDocsFile(string filename)
        {
            // Suffixes include the leading dot and use the default EndsWith, which is
            // case-sensitive, so "a.GDOC" does not match.
            var works = @".gslides|.gdoc|.gsheet".Split('|').Any(filename.EndsWith);
            return works;
        }

        public static bool isChromiumBasedBrowserProcess(string processName)
        {
            // Matches the bare executable name exactly, ignoring case, so a full path or a name
            // without ".exe" is not found.
            var found = processName.CaseInsensitiveEquals("iexplore.exe")
                        || processName.CaseInsensitiveEquals("chrome.exe")
                        || processName.CaseInsensitiveEquals("microsoftedgecp.exe")
                        || processName.CaseInsensitiveEquals("microsoftedge.exe")
                        || processName.CaseInsensitiveEquals("opera.exe");

            return found;
        }

        public static bool IsBackupSoftwareProcess(string processName)
        {
            // The same exact, case-insensitive name test against a fixed list, with blank lines
            // only grouping the names.
            var found = processName.CaseInsensitiveEquals("explorerlauncher.exe")
                || processName.CaseInsensitiveEquals("boxsync.exe")

                || processName.CaseInsensitiveEquals("360AppStore.exe")
                || processName.CaseInsensitiveEquals("360bkagent.exe")
                || processName.CaseInsensitiveEquals("360Safe.exe")
                || processName.CaseInsensitiveEquals("360tray.exe")
                || processName.CaseInsensitiveEquals("SafeDeskMain.exe")

                || processName.CaseInsensitiveEquals("BackupFolderMainAgent.exe")
                || processName.CaseInsensitiveEquals("BackupFolderAgent.exe")
                || processName.CaseInsensitiveEquals("BackupFolderMonitorTray.exe")

                || processName.CaseInsensitiveEquals("ccSetMgr.exe")
                || processName.CaseInsensitiveEquals("tmCCSF.exe")

                || processName.CaseInsensitiveEquals("dfsr.exe")
                || processName.CaseInsensitiveEquals("dfssvc.exe");

            return found;
        }

        public static bool IsFileBrowserProcessName(string processName)
        {
            // Unlike the fixed lists above, this set is read from configuration on each call.
            return Configuration.Instance.EncryptDialogIncludedProcesses.CaseInsensitiveContains(processName);
        }

        public static string ToDebugPath(string path)
        {
            var result = path;

            return result;
        }

        public static IEnumerable<string> GetAvailableDriverLetters(string letterToInclude = null)
        {
            var availableDriveLetters = new List<string>();

            // Starts with all 26 lowercase letters, 'a' through 'z'.
            for (var i = Convert.ToInt16('a'); i <= Convert.ToInt16('z'); i++)
            {
                availableDriveLetters.Add(((char)i).ToString());
            }

            foreach (var drive in DriveInfo.GetDrives())
            {
                var letter = drive.Name.Substring(0, 1).ToLower();

                // letterToInclude must be in "x:" form, and the matching drive is skipped so its
                // letter stays listed. For example, with C and D in use and "D:" passed, "d:" is
                // returned but "c:" is not.
                if ((letterToInclude != null) && (letterToInclude.CaseInsensitiveEquals(letter + ":")))
                {
                    continue;
                }

                availableDriveLetters.Remove(letter);
            }

            // Results are lowercase with a colon appended, in alphabetical order.
            var letters = availableDriveLetters.Select(letter => letter + ":").ToList();
            return letters;
        }

        public static bool IsShortcutFile([NotNull] string path)
        {
            // Only the name's suffix is tested, ignoring case, and the file itself is not opened.
            return path.CaseInsensitiveEndsWith(".lnk");
        }
    }
}
