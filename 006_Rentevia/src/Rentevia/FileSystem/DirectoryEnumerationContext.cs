using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.FileSystem
{
    /// <summary>
    ///     Custom <see cref="CbfsContext" />, which will be used in Enumeration
    /// </summary>
    public class DirectoryEnumerationContext : CbfsContext
    {
        #region Fields
        // Backup the filter to be easier in non single call mode
        private readonly string _mask;

        /// <summary>
        /// Path of the enumerated directory.
        /// </summary>
        private string _path;

        /// <summary>
        /// Cached for re-use.
        /// </summary>
        private string _regexMask;
        #endregion Fields

        #region Properties
        public bool IsFullMask;

        public System.Collections.Generic.IEnumerator<Fenvivia.Common.IO.FileSystemEntryInfo> Enumerator;

        public System.Collections.Generic.IEnumerator<Fenvivia.Common.IO.FileSystemEntryInfo> VirtualEnumerator;

        public System.Collections.Generic.List<string> FoundNames =
            new System.Collections.Generic.List<string>();

        /// <summary>
        /// Indicates if we already processed desktop.init location in this enumeration.
        /// </summary>
        public bool ProcessedLocationDesktopIni;

        /// <summary>
        /// Gets or sets a value indicating whether this is a location and should be locked while processing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "NotAccessedField.Global")]
        [CanBeNull]
        public IDesktopLocation DesktopLocation;
        #endregion Properties

        public DirectoryEnumerationContext(Rentevia.FileSystem.FileOperations fileOps, string mask)
        {
            _mask = mask;
            // Only the exact masks "*" and "*.*" count as full; any other pattern goes through the
            // regex match, case-insensitively.
            IsFullMask = mask.Equals("*") || mask.Equals("*.*");

            var locations = new List<FileSystemEntryInfo>();
            var locationMask = FileSystemUtils.ConvertFileMaskToRegex(mask);
            // This constructor lists the virtual root: one folder entry per valid location that
            // supports x64, named after the location rather than its physical path.
            foreach (var location in DesktopLocationManager.Instance.ValidDesktopLocations
                .Where(l => l.SupportsX64()))
            {
                var locationIsValid = IsFullMask ||
                                      Regex.IsMatch(location.FolderName, locationMask, RegexOptions.IgnoreCase);

                if (!locationIsValid) continue;

                var info = File.GetFileSystemEntryInfo(location.Path);

                // A location whose physical path cannot be read is logged and left out instead of
                // ending the whole listing.
                if (info == null)
                {
                    Log.FileSystem.Error($"Could not retrieve filesystem info for location {location}");
                    continue;
                }

                // change info into the virtual version of itself
                info.FileName = location.FolderName;
                // Read-only and hidden flags are cleared and the directory flag is forced, so each
                // location always shows as a visible, writable folder whatever its physical folder
                // reports.
                info.Attributes &= ~FileAttributes.ReadOnly;
                info.Attributes &= ~FileAttributes.Hidden;
                info.Attributes |= FileAttributes.Directory;

                locations.Add(info);
            }

            Enumerator = locations.GetEnumerator();
        }

        public DirectoryEnumerationContext(Rentevia.FileSystem.FileOperations fileOps, string path, string mask)
        {
            _path = path;
            _mask = mask;
            IsFullMask = mask.Equals("*") || mask.Equals("*.*");

            // Directories are added before files, so folders always come first in the listing
            // while keeping their order within each group.
            var fileSystemEntryInfos = Directory.GetFileSystemEntryInfos(path, false);
            var infos = new List<FileSystemEntryInfo>();
            infos.AddRange(fileSystemEntryInfos.Where(i => i.IsDirectory));
            infos.AddRange(fileSystemEntryInfos.Where(i => i.IsFile));

            Enumerator = infos.GetEnumerator();

            // Stays null when the path is not inside a valid location.
            DesktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
        }

        /// <summary>
        ///     Creates a Regex, which matches the enumeration filter
        /// </summary>
        /// <returns>Regex</returns>
        public string RegexMask => _regexMask ?? (_regexMask = FileSystemUtils.ConvertFileMaskToRegex(_mask));

        /// <summary>
        /// Used to extract current <see cref="FileSystemEntryInfo"/> from the enumeration. Also uses the VirtualEnumerator first.
        /// </summary>
        /// <param name="info">Information about the current iteration.</param>
        /// <returns>True if another entry exists, false if the enumeration has been finished.</returns>
        public bool GetNextFileInfo(out FileSystemEntryInfo info)
        {
            info = null;

            // VirtualEnumerator contains the specifically ordered list returned from a backend.

            // Clearwater really only enumerates elements for each thread so we have to make sure we return all our virtual elemnts first.
            var vResult = VirtualEnumerator != null && VirtualEnumerator.MoveNext();
            // Virtual entries are always returned before any native entry; once the virtual
            // enumerator is exhausted, its MoveNext keeps returning false and the native one takes
            // over.
            if (vResult)
            {
                info = VirtualEnumerator.Current;
                return true;
            }

            // then use the native FSE Enumerator
            var result = Enumerator != null && Enumerator.MoveNext();
            if (result)
            {
                info = Enumerator.Current;
                return true;
            }

            // False only after both enumerators are exhausted or absent, which ends the
            // enumeration.
            return false;
        }

        /// <summary>
        /// Cleans up the Enumerators
        /// </summary>
        public void Dispose()
        {
            // Either enumerator may never have been set, so each is checked before disposing.
            if (VirtualEnumerator != null) VirtualEnumerator.Dispose();
            if (Enumerator != null) Enumerator.Dispose();

            DesktopLocation = null;
        }
    }
}
