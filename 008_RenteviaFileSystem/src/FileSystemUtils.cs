/*
 * Static string helpers for paths, file names and wildcard masks, using only the platform
 * directory separator and plain string operations. Name checks strip an optional ".bc" ending and
 * an optional "2_" prefix, then decode the rest with Base4K extension methods. Mask conversion
 * turns wildcard patterns into anchored regular expressions.
 */
using Alphaleonis.Win32.Filesystem;

using System.Text.RegularExpressions;

using Rentevia.Common.Extensions;
using Rentevia.Common.IO;
using Path = System.IO.Path;

namespace Rentevia.FileSystem
{
    public static class FileSystemUtils
    {
        /// <summary>
        /// Joins with exactly one separator: it drops one trailing separator from path1 and adds
        /// one to path2 if missing, so "C:\a\" plus "b" gives "C:\a\b". Both arguments must be
        /// non-empty, because their first and last characters are indexed directly.
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            if (path1[path1.Length - 1] == Path.DirectorySeparatorChar)
            {
                path1 = path1.Substring(0, path1.Length - 1);
            }

            if (path2[0] != Path.DirectorySeparatorChar)
            {
                path2 = Path.DirectorySeparatorChar + path2;
            }

            return path1 + path2;
        }

        public static string GetFilenameWithoutBcExtension(string filename)
        {
            if (filename.EndsWith(".bc"))
            {
                filename = filename.Substring(0, filename.Length - 3);
            }

            return filename;
        }

        public static bool IsEncryptedFilename(string filename)
        {
            // Tests the name with any ".bc" ending removed, so "x.bc" and "x" give the same
            // answer. That ending match is case-sensitive.
            return IsEncryptedString(GetFilenameWithoutBcExtension(filename));
        }

        public static bool IsDirectory(uint flagsAndAttributes)
        {
            // Only the Directory bit is tested, so other attribute bits set with it still count as
            // a directory.
            return (flagsAndAttributes & (uint)FileAttributes.Directory) != 0;
        }

        public static bool IsDirectory(FileAttributes flagsAndAttributes)
        {
            return FileSystemUtils.IsDirectory((uint) flagsAndAttributes);
        }

        public static bool IsHidden(FileAttributes flagsAndAttributes)
        {
            return (((uint)flagsAndAttributes) & (uint)FileAttributes.Hidden) == (uint)FileAttributes.Hidden;
        }
        
        public static string GetDirectoryName(string path)
        {
            // Returns everything before the last separator, or an empty string when there is none,
            // so "a\b\" yields "a\b".
            var idx = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (idx == -1)
            {
                return string.Empty;
            }

            return path.Substring(0, idx);
        }

        public static string GetFileName(string path)
        {
            var idx = path.LastIndexOf(Path.DirectorySeparatorChar);

            if (idx == -1)
            {
                return path;
            }

            // A path ending in a separator, such as "a\b\", has no file name and yields an empty
            // string.
            if (idx == path.Length - 1)
            {
                return string.Empty;
            }
            return path.Substring(idx + 1, path.Length - idx - 1);
        }

        public static string GetUniformPath(string path)
        {
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path = path.Substring(0, path.Length - 1);
            }

            return path;
        }

        public static bool IsPathEqual(string path1, string path2)
        {
            // Ignores case and one trailing separator, so "C:\Dir\" equals "c:\dir".
            path1 = GetUniformPath(path1).ToLower();
            path2 = GetUniformPath(path2).ToLower();

            return path1.Equals(path2);
        }

        public static bool IsEncryptedString(string s)
        {
            if (s.StartsWith("2_"))
            {
                s = s.Substring(2);
            }

            if (s.IsBase4KString())
            {
                var bytes = s.FromBase4KString();
                // After any leading "2_" is skipped, a string counts only if it decodes to more
                // than seven bytes whose first byte is 1. A string that is not Base4K returns
                // false without being decoded.
                return bytes.Length > 7 && bytes[0] == 1;
            }

            return false;
        }

        public static string ConvertFileMaskToRegex(string fileMask)
        {
            // Traced example: "*.txt" escapes to "\*\.txt", and "\*" becomes ".*", giving
            // "^.*\.txt$". A mask ending in "*", including "*.*" after this collapse, gets a
            // second "*", so "*" yields "^.*.*$".
            fileMask = fileMask.Replace("*.*", "*");

            if (Regex.IsMatch(fileMask, @"\*$", RegexOptions.IgnoreCase))
            {
                fileMask += "*";
            }
            
            var result = Regex.Escape(fileMask);
            result = result.Replace("\\*", ".*");
            result = result.Replace("\\?", ".");

            result = "^" + result + "$";

            return result;
        }
        
        public static string ToDebugPath(string path)
        {
            return path;
        }
    }
}
