/*
 * Represents a Windows shortcut file and converts it to and from disk files and byte arrays
 * through the WScript.Shell COM object. Byte conversions go through a temporary .lnk file that is
 * deleted afterwards, even on failure. Parsed shortcuts are cached by path, size and modification
 * time, so an unchanged file is read by COM only once. Parsing retries while another process holds
 * the file with a sharing violation. Equality compares all six properties, treating null and empty
 * strings alike.
 */
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Rentevia.Desktop.IO
{
    public class Shortcut
    {
        /// <summary>
        /// Stored without a dot, because Path.AddExtension adds the separator.
        /// </summary>
        public const string FileExtension = "lnk";

        public Shortcut(string targetPath)
        {
            TargetPath = targetPath;
        }

        /// <summary>
        /// Shared across all callers and capped at 1000 entries. Because the key includes size and
        /// timestamp, a rewritten file misses the cache and is parsed again.
        /// </summary>
        private static readonly KeyValueCache<Shortcut> _cache = CacheFactory.CreateKeyValueCache<Shortcut>(new CacheConfiguration { MaximumItems = 1000 });

        public string TargetPath { get; set; }

        public string WorkingDirectory { get; set; }

        public string Arguments { get; set; }

        public string Description { get; set; }

        public string IconPath { get; set; }

        public int IconIndex { get; set; }

        /// <summary>
        /// Uses a temp .lnk file because the shell object can only save a shortcut to a path. The
        /// finally block deletes the temp file even when writing or reading throws.
        /// </summary>
        public byte[] GetBytes()
        {
            var temp = GetTempPath();

            try
            {
                Write(temp);
                return ReadAllBytes(temp);
            }
            finally
            {
                File.DeleteIfExists(temp, false);
            }
        }

        public void Write(string path)
        {
            ShellLinkThread.Write(path, this);
        }

        /// <summary>
        /// Mirror of GetBytes. GetTempPath adds the .lnk extension so the shell object accepts the
        /// temp file as a shortcut.
        /// </summary>
        public static Shortcut Parse(byte[] bytes)
        {
            var temp = GetTempPath();

            try
            {
                File.WriteAllBytes(temp, bytes);
                return Parse(temp);
            }
            finally
            {
                File.DeleteIfExists(temp, false);
            }
        }

        /// <summary>
        /// A missing entry is reported as FileNotFoundException before any COM work.
        /// </summary>
        public static Shortcut Parse(string path)
        {
            var info = File.GetFileSystemEntryInfo(path);

            if (info == null)
            {
                throw new FileNotFoundException();
            }

            return Parse(info);
        }

        /// <summary>
        /// Cache hits return the same Shortcut instance, so callers share it and should not mutate
        /// it.
        /// </summary>
        public static Shortcut Parse(Fenvivia.Common.IO.FileSystemEntryInfo info)
        {
            var cacheKey = GetCacheKey(info);

            if (_cache.TryGetValue(cacheKey, out Shortcut cachedShortcut))
            {
                return cachedShortcut;
            }

            var times = 0;

            while (true)
            {
                try
                {
                    var shortcut = ShellLinkThread.ParseShortcut(info.FullPath);

                    _cache.AddOrUpdate(cacheKey, shortcut);

                    return shortcut;
                }
                catch (Exception ex)
                {
                    var code = Fenvivia.Common.Net45.Helpers.NativeMethods.GetCodeFromException(ex);

                    // Only sharing violations are retried. Trace: attempts run with times 0
                    // through 10, and each of the first ten failures waits 500 ms. That makes 11
                    // attempts over about 5 seconds, and the failure at times 10 is rethrown. Any
                    // other error is rethrown at once.
                    if (code == (uint)Win32ErrorCode.SHARING_VIOLATION)
                    {
                        if (times == 10)
                        {
                            throw;
                        }

                        Task.Delay(500).Wait();
                    }
                    else
                    {
                        throw;
                    }
                }

                times++;
            }
        }

        private static CacheKey GetCacheKey(Fenvivia.Common.IO.FileSystemEntryInfo info)
        {
            // Size and last-modified ticks in the key make a changed file produce a different key
            // at the same path.
            return CacheKey.From(info.FullPath, info.FileSize, info.LastModified.Ticks);
        }

        private static string GetTempPath()
        {
            // A fresh temp path with ".lnk" appended.
            return Path.AddExtension(Path.GetTempFilePath(), FileExtension);
        }

        /// <summary>
        /// A single Read may return fewer bytes than requested. In that case the array is trimmed
        /// to the count read; for example, a length of 2048 with 1500 bytes read yields a 1500-byte
        /// array.
        /// </summary>
        private static byte[] ReadAllBytes(string path)
        {
            using (var stream = File.Open(path, FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete))
            {
                var bytes = new byte[stream.Length];
                var length = stream.Read(bytes, 0, bytes.Length);

                if (bytes.Length > length)
                {
                    bytes = bytes.CopyByteArrayTo(0, length);
                }

                return bytes;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            var shortcut = (Shortcut)obj;
            return StringEquals(TargetPath, shortcut.TargetPath) &&
                   StringEquals(WorkingDirectory, shortcut.WorkingDirectory) &&
                   StringEquals(Arguments, shortcut.Arguments) &&
                   StringEquals(Description, shortcut.Description) &&
                   StringEquals(IconPath, shortcut.IconPath) &&
                   Equals(IconIndex, shortcut.IconIndex);
        }

        public override int GetHashCode()
        {
            var hashCode = -760265790;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Arguments);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Description);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TargetPath);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(WorkingDirectory);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IconPath);
            hashCode = hashCode * -1521134295 + EqualityComparer<int>.Default.GetHashCode(IconIndex);
            return hashCode;
        }

        /// <summary>
        /// True when both are null or empty, or when they are ordinally equal. For example, null
        /// and "" are equal, but "a" and "A" are not.
        /// </summary>
        internal static bool StringEquals(string a, string b)
        {
            return (String.IsNullOrEmpty(a) && String.IsNullOrEmpty(b)) || a == b;
        }

        // ShellLink doesn't work in threads!
        private static class ShellLinkThread
        {
            private static readonly object Lock = new object();

            internal static void Write(string path, Shortcut shortcut)
            {
                // Late-bound COM through dynamic. CreateShortcut returns a link object for the
                // path, and nothing reaches disk until Save.
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                dynamic link = shell.CreateShortcut(path);

                link.TargetPath = shortcut.TargetPath;
                link.WorkingDirectory = shortcut.WorkingDirectory;
                link.Arguments = shortcut.Arguments;
                link.Description = shortcut.Description;

                // Written as "path,index" only when an icon path is set; otherwise the link's icon
                // location is left as CreateShortcut returned it.
                if (!String.IsNullOrEmpty(shortcut.IconPath))
                {
                    link.IconLocation = shortcut.IconPath + "," + shortcut.IconIndex;
                }

                link.Save();
            }

            internal static Shortcut ParseShortcut(string path)
            {
                return ParseInternal(path);
            }

            private static Shortcut ParseInternal(string path)
            {
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                dynamic shortcut = shell.CreateShortcut(path);

                var targetPath = (string)shortcut.TargetPath;
                var workingDirectory = (string)shortcut.WorkingDirectory;
                var arguments = (string)shortcut.Arguments;
                var description = (string)shortcut.Description;
                var iconLocation = (string)shortcut.IconLocation;

                string iconPath;
                int iconIndex;

                SplitIconLocation(iconLocation, out iconPath, out iconIndex);

                return new Shortcut(targetPath)
                {
                    WorkingDirectory = workingDirectory,
                    Arguments = arguments,
                    Description = description,
                    IconPath = iconPath,
                    IconIndex = iconIndex
                };
            }

            /// <summary>
            /// The text before the first comma, trimmed, is the path, and the next field is parsed
            /// as the index. "x.dll, 3" gives "x.dll" and 3. "x.dll,b" gives "x.dll" and 0. Text
            /// with no comma becomes the path untrimmed, with index 0.
            /// </summary>
            private static void SplitIconLocation(string iconLocation, out string iconPath, out int iconIndex)
            {
                iconIndex = 0;

                var index = iconLocation.IndexOf(',');

                if (index < 0)
                {
                    iconPath = iconLocation;
                }
                else
                {
                    iconPath = iconLocation.Substring(0, index).Trim();

                    var index2 = iconLocation.IndexOf(',', index + 1);
                    // The index field ends at a second comma or at the end of the string. Example:
                    // in "p,12,x", index is 1 and index2 is 4, so the length is 2 and the field is
                    // "12".
                    var length = index2 < 0 ? iconLocation.Length - (index + 1) : index2 - (index + 1);

                    int num;

                    if (int.TryParse(iconLocation.Substring(index + 1, length).Trim(), out num))
                    {
                        iconIndex = num;
                    }
                }
            }
        }
    }
}
