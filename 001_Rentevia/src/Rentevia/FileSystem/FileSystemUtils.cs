/*
 * Static helpers that decode encrypted path components for a user, turn file masks into regular
 * expressions, recognise process names and special files, choose free drive letters and split
 * names with a leading Base4K part. Most checks ignore case and compare against fixed strings or
 * Configuration lists. ShouldDenyRootAccess combines several of these checks into one access rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Core;
using Rentevia.Desktop.IO;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.FileSystem
{
    public static class FileSystemUtils
    {
        /// <summary>
        /// Each non-empty component loses its Rentevia affixes and, if it then reads as an
        /// encrypted name, is decoded for the user. A component whose decoding throws keeps its
        /// stripped form, so one bad name does not fail the whole path.
        /// </summary>
        public static string DecodePath(string path, IUser user, IEncryptionService encryptionService)
        {
            var components = Path.Split(path);
            for (var i = 0; i < components.Length; i++)
            {
                if (!string.IsNullOrEmpty(components[i]))
                {
                    components[i] = FilenameHelper.RemoveRenteviaAffixesIfRequired(components[i]);
                    if (encryptionService.IsEncryptedFilename(components[i]))
                    {
                        try
                        {
                            components[i] = encryptionService.DecodeName(components[i], user);
                        }
                        catch (Exception)
                        {
                            /* ignore */
                        }
                    }
                }
            }

            return Path.Join(components);
        }

        /// <summary>
        /// Turns a file mask into an anchored regex: ? matches any one character, and &lt; and &gt;
        /// both become an optional trailing dot or one character, and * matches any run of
        /// characters.
        /// </summary>
        public static string ConvertFileMaskToRegex(string fileMask)
        {
            // < is folded into > so that both get the same replacement below.
            fileMask = fileMask.Replace("<", ">");

            // A mask ending in *, or in * then >, gets one more >. For example, *.* becomes *.*>
            // and ends as ^.*\..*(?:[.]{0,1}$|.)$ after the steps below.
            if (Regex.IsMatch(fileMask, @"\*(?:\.\*)?(?:\>)?$", RegexOptions.IgnoreCase))
            {
                fileMask += ">";
            }

            // Regex.Escape keeps every other special character literal and leaves > as it is. Only
            // the escaped ? and * are turned back into wildcards.
            var mask = Regex.Escape(fileMask);
            mask = mask.Replace(@"\?", ".");
            mask = mask.Replace(@"\*", ".*");
            mask = mask.Replace(">", "(?:[.]{0,1}$|.)");
            mask = @"^" + mask + @"$";

            return mask;
        }

        public static bool IsDropboxPaperFile(string filename)
        {
            return filename.CaseInsensitiveEndsWith(".paper");
        }

        public static bool IsGoogleDocsFile(string filename)
        {
            // Unlike the other name checks here, this uses string.EndsWith, which compares
            // case-sensitively with the current culture.
            return @".gslides|.gdoc|.gsheet".Split('|').Any(filename.EndsWith);
        }

        public static bool IsChromiumBasedBrowserProcess(string processName)
        {
            // Names are compared whole, so a name that carries an .exe extension gives false.
            return processName.CaseInsensitiveEquals("chrome")
                   || processName.CaseInsensitiveEquals("msedge")
                   || processName.CaseInsensitiveEquals("iexplore")
                   || processName.CaseInsensitiveEquals("opera")
                   || processName.CaseInsensitiveEquals("firefox");
        }

        public static bool IsProcessUnableToOpenOnlineOnlyFiles(string processName)
        {
            // This check and the next two look the name up, ignoring case, in lists read from
            // Configuration.
            return Configuration.UnableToOpenOnlineOnlyFilesProcesses.CaseInsensitiveContains(processName);
        }

        public static bool IsBackupSoftwareProcess(string processName)
        {
            return Configuration.SupportedBackupProcesses.CaseInsensitiveContains(processName);
        }

        public static bool IsFileBrowserProcessName(string processName)
        {
            return Configuration.EncryptDialogIncludedProcesses.CaseInsensitiveContains(processName);
        }

        public static string ToDebugPath(string path)
        {
            return path;
        }

        /// <summary>
        /// Letters C to Z stay in order, minus those in use. driveLetterToInclude stays even if
        /// taken, but only when given in uppercase, since taken letters are uppercased.
        /// </summary>
        public static char[] GetAvailableDriverLetters(char? driveLetterToInclude = null)
        {
            var allLetters = GetAllDriveLetters();
            var usedLetters = GetTakenDriveLetters();

            var result = allLetters.ToList();
            foreach (var driveLetter in usedLetters)
            {
                if ((driveLetterToInclude != null) && (driveLetter == driveLetterToInclude))
                {
                    continue;
                }

                result.Remove(driveLetter);
            }

            return result.ToArray();
        }

        public static bool IsDriveLetterInUse(char driveLetter)
        {
            return GetTakenDriveLetters().Any(usedDriveLetter => usedDriveLetter == driveLetter);
        }

        private static char[] GetAllDriveLetters()
        {
            var letters = new List<char>();
            // A and B are never offered; the loop yields the 24 letters C through Z.
            for (var drive = Convert.ToInt16('C'); drive <= Convert.ToInt16('Z'); ++drive)
            {
                letters.Add((char)drive);
            }

            return letters.ToArray();
        }

        private static char[] GetTakenDriveLetters()
        {
            // Letters of present drives and of mapped network drive roots both count as taken;
            // they are uppercased and merged without duplicates.
            var usedLetters = from drive in DriveInfo.GetDrives() select drive.Name[0];
            var mappings = from drive in Fenvivia.Common.IO.RegistryUtils.Network.GetMappedDriveRoots() select drive[0];
            return usedLetters.Select(char.ToUpperInvariant).Union(mappings.Select(char.ToUpperInvariant)).Sorted().ToArray();
        }

        public static char GetDefaultDriveLetter()
        {
            // With W as the anchor, the first free letter of X, Y and Z wins, then V down to C. W
            // itself is never returned, and X is the fallback when none is free.
            var nextDriveLetter = GetNextAvailableDriveLetter('W');
            if (!nextDriveLetter.HasValue)
            {
                return 'X';
            }

            return nextDriveLetter.Value;
        }

        /// <summary>
        /// The current letter stays listed so it can anchor the search, which runs forward to Z and
        /// then backward from just below it to C. A letter outside uppercase C to Z leaves the
        /// forward part empty, so the highest free letter comes back.
        /// </summary>
        public static char? GetNextAvailableDriveLetter(char currentDriveLetter)
        {
            var availableLetters = GetAvailableDriverLetters(currentDriveLetter);
            var lettersAfterCurrent = availableLetters.SkipWhile(driveLetter => driveLetter != currentDriveLetter).Skip(1);
            var lettersBeforeCurrent = availableLetters.TakeWhile(driveLetter => driveLetter != currentDriveLetter);

            foreach (char? driveLetter in lettersAfterCurrent.Concat(lettersBeforeCurrent.Reverse()))
            {
                return driveLetter;
            }

            return null;
        }

        public static bool IsShortcutFile(string path)
        {
            var extension = Path.GetExtension(path);
            return extension != null && extension.CaseInsensitiveEquals(".lnk");
        }

        /// <summary>
        /// Splits a name into its leading run of Base4K characters and the rest. It fails on null
        /// or empty input, on a non-Base4K first character, or on a name that is all Base4K. For
        /// example, three Base4K characters followed by ".txt" give those three characters and
        /// ".txt".
        /// </summary>
        public static bool TrySplitTamperedEncryptedFilename(string fileName, out string base4KPart, out string suffix)
        {
            base4KPart = suffix = null;
            if (string.IsNullOrEmpty(fileName) || !fileName[0].ToString().IsBase4KString())
            {
                return false;
            }

            var i = 0;
            for (; i < fileName.Length; i++)
            {
                if (!fileName[i].ToString().IsBase4KString())
                {
                    break;
                }
            }

            if ((i <= 0) || (i >= fileName.Length))
            {
                return false;
            }

            base4KPart = fileName.Substring(0, i);
            suffix = fileName.Substring(i, fileName.Length - i);
            return true;
        }

        public static bool ShouldDenyRootAccess(string relativePath, string processName)
        {
            // True when any rule matches. Several rules check only the process and deny every path
            // for it, while the desktop.ini, Thumbs.db and System Volume Information rules hold
            // for any process. Process names are compared whole, so svchost and svchost.exe are
            // separate entries.
            return relativePath.CaseInsensitiveEndsWith(@"desktop.ini")
                   || relativePath.CaseInsensitiveEndsWith(@"Thumbs.db")
                   || Path.GetFileName(relativePath).IsSystemVolumeInformation()
                   || relativePath.CaseInsensitiveStartsWith(@"System Volume Information")
                   || processName.CaseInsensitiveEquals("AntivirusBootScan.exe")
                   || (relativePath.CaseInsensitiveEquals(@"\$RECYCLE.BIN") && new[] { "SearchProtocolHost", "SearchFilterHost" }.CaseInsensitiveContains(processName))
                   || processName.CaseInsensitiveEquals("svchost")
                   || processName.CaseInsensitiveEquals("driversvcmgr_.exe")
                   || processName.CaseInsensitiveEquals("LiveSafe.exe")
                   || (processName.CaseInsensitiveEquals("svchost.exe") && relativePath.CaseInsensitiveEquals(@"\InstallProcess.exe"))
                   || (processName.CaseInsensitiveEquals(@"\DbEngine\bin\win64\lmx.exe") && relativePath.CaseInsensitiveContains(@"\Windows\System32\driversvcmgr_"))
                   || relativePath.CaseInsensitiveEquals(@"\placeholder-path-1")
                   || (processName.CaseInsensitiveEquals("explorer.exe") && new[] { "beyz4m21-", @"\placeholder-path-2" }.CaseInsensitiveContains(relativePath))
                   || (processName.CaseInsensitiveEquals("explorer.exe") && relativePath.CaseInsensitiveEquals(@"\S-1-5-18"))
                   || (processName.CaseInsensitiveEquals("explorer.exe") && relativePath.CaseInsensitiveEquals(@"\ankrasecur"))
                   || (processName.CaseInsensitiveEquals("vmount2.exe") && relativePath.CaseInsensitiveEquals(@"\System32\drivers"));
        }

        /// <summary>The folder Windows keeps its own data of a volume in.</summary>
        public static bool IsSystemVolumeInformation(this string filename)
        {
            // Matches the whole name only, so ShouldDenyRootAccess passes the file name of the
            // path rather than the path itself.
            return filename.CaseInsensitiveEquals("System Volume Information");
        }

        public static long OverflowSafeSum(long summandA, ulong summandB)
        {
            // For a non-negative summandA, this compares summandB with the room left below
            // long.MaxValue, so the sum clamps instead of wrapping. For example, long.MaxValue - 5
            // plus 10 gives long.MaxValue, while plus 5 gives the exact sum.
            if (summandB > (ulong)(long.MaxValue - summandA))
            {
                return long.MaxValue;
            }

            return summandA + (long)summandB;
        }
    }
}
