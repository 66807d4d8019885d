/*
 * Resolves a virtual path, made of a volume name, optional directories and a filename, to a path
 * on disk under the matching desktop location. Initialize splits the path and picks the location,
 * and PhysicalPath later uses those fields to resolve it. PhysicalPath first tries the whole name
 * directly, with the Rentevia affixes added and then without them. If neither exists, it walks the
 * path one component at a time. Each resolved path it returns from a match or a failed search is
 * recorded in the shared FileCacheCoordinator so later lookups can reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.Helper;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
    public class SecPath
    {
        readonly RenteviaCore _core;
        readonly bool _isCaseInsensitiveFilename;

        public IDesktopLocation DesktopLocation;
        public string VirtualPath;
        public string VirtualDirPath;
        public string VirtualFilename;

        /// <summary>
        /// Initialize runs before _core and the case flag are assigned; this works because
        /// Initialize reads neither. VirtualPath keeps any leading separator, since Initialize
        /// strips it only from its own argument.
        /// </summary>
        public SecPath(FileOperations fileOps, string relativeVirtualPath, RenteviaCore core, bool isCaseInsensitiveFilename = true)
        {
            VirtualPath = relativeVirtualPath;
            Initialize(fileOps, relativeVirtualPath);
            _core = core;
            _isCaseInsensitiveFilename = isCaseInsensitiveFilename;
        }

        public string PhysicalPath
        {
            get
            {
                var physicalDirPath = Path.Combine(DesktopLocation.Path, VirtualDirPath);

                // When the name has no Rentevia extension, the affixed on-disk name wins over a
                // plain file of the same name.
                if (FilenameHelper.HasRenteviaExtension(VirtualFilename) == false)
                {
                    var p = Path.Combine(physicalDirPath,
                        FilenameHelper.AddRenteviaAffixes(VirtualFilename));

                    if (Fenvivia.Common.IO.File.Exists(p))
                    {
                        FileCacheCoordinator.GetInstance().AddMapping(p, VirtualPath);
                        return p;
                    }
                }

                var p2 = Path.Combine(physicalDirPath, VirtualFilename);
                if (Path.Exists(p2))
                {
                    FileCacheCoordinator.GetInstance().AddMapping(p2, VirtualPath);
                    return p2;
                }

                // In high-performance mode the slower component walk is skipped, and the plain
                // path is returned even though it does not exist.
                if (DefaultRenteviaSettings.Instance.VolumeSettings.IsHighPerformanceModeEnabled)
                {
                    return p2;
                }

                // For "Vol\a\b.txt" the parts are ["a", "b.txt"]; with an empty directory part
                // only the filename remains.
                var parts = VirtualDirPath.Length == 0 ? new List<string>() : new List<string>(Path.Split(VirtualDirPath));
                parts.Add(VirtualFilename);

                var currentPath = DesktopLocation.Path;
                // logicPath tracks the virtual path resolved so far. It is the key for reverse
                // mappings and for the crypto-data files dictionary, while currentPath tracks the
                // real disk path.
                var logicPath = Path.DirectorySeparatorChar + DesktopLocation.FolderName;

                // An empty component ends the walk. For a request on the root, with an empty
                // filename, the loop never runs and the location's own path is returned.
                for (var i = 0; i < parts.Count && !string.IsNullOrEmpty(parts[i]); i++)
                {
                    // Once a directory on the way is missing, the rest is not searched, and the
                    // unresolved parts are joined under the location root.
                    if (!Path.Exists(currentPath))
                    {
                        return Path.Combine(DesktopLocation.Path, Path.Combine(parts));
                    }

                    string matchedName = null;
                    if (FileCacheCoordinator.GetInstance().TryGetReverseMapping(Path.Combine(logicPath, parts[i]), out matchedName))
                    {
                        // The mapping holds a full path, and only its last segment is appended to
                        // the disk path.
                        matchedName = Path.GetFileName(matchedName);

                        currentPath = Path.Combine(currentPath, matchedName);
                        logicPath = Path.Combine(logicPath, parts[i]);
                        continue;
                    }

                    if (!FilenameHelper.HasRenteviaExtension(parts[i]))
                    {
                        var altPath = Path.Combine(currentPath, FilenameHelper.AddRenteviaAffixes(parts[i]));
                        if (Path.Exists(altPath))
                        {
                            currentPath = altPath;
                            logicPath = Path.Combine(logicPath, parts[i]);
                            continue;
                        }
                    }

                    p2 = Path.Combine(currentPath, parts[i]);
                    if (Path.Exists(p2))
                    {
                        currentPath = p2;
                        logicPath = Path.Combine(logicPath, parts[i]);
                        continue;
                    }

                    // For a case-sensitive last component that did not exist under its exact name,
                    // the plain path is returned without listing the directory.
                    if (!_isCaseInsensitiveFilename && i + 1 == parts.Count)
                    {
                        // don't read the directory and try to find a case-sensitive match
                        return p2;
                    }

                    // try find in directory without the rentevia extension
                    var found = false;

                    var entries = Directory.GetFileSystemEntryInfos(currentPath, false);

                    // With four parts, the listing is narrowed to directories at i = 0 and 1 but
                    // not at i = 2 or 3.
                    if (i + 2 < parts.Count)
                    {
                        entries = entries.Where(e => e.Type == FileSystemEntryType.Directory).ToArray();
                    }

                    // Only entries with the Rentevia extension and directories are candidates for
                    // a name lookup.
                    var actualCrypodataEntries = new List<FileSystemEntryInfo>();
                    actualCrypodataEntries.AddRange(entries.Where(e => e.Type == FileSystemEntryType.File && FilenameHelper.HasRenteviaExtension(e.Name)));
                    actualCrypodataEntries.AddRange(entries.Where(e => e.Type == FileSystemEntryType.Directory));

                    var searchBase = logicPath;

                    Parallel.ForEach(actualCrypodataEntries, (entry, state) =>
                    {
                        var filesDic = _core.CryptoDataCache.GetFilesDictionary(searchBase);

                        if (filesDic == null) return;

                        string match;
                        // The dictionary maps an on-disk entry name to its virtual name, which is
                        // compared with the wanted component. Break stops new iterations from
                        // starting once a match is found.
                        if (filesDic.TryGetValue(entry.Name, out match) &&
                            string.Equals(match, parts[i], _isCaseInsensitiveFilename ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                        {
                            matchedName = entry.Name;
                            found = true;
                            state.Break();
                        }
                    });

                    // With parts [a, b, c] and no match at i = 1, the result is currentPath\b\c,
                    // which is also recorded as a mapping.
                    if (!found)
                    {
                        var copy = new string[parts.Count - i];
                        parts.CopyTo(i, copy, 0, copy.Length);
                        var relativePath = Path.Join(copy);
                        var path = Path.Combine(currentPath, relativePath);
                        FileCacheCoordinator.GetInstance().AddMapping(path, VirtualPath);
                        return path;
                    }

                    currentPath = Path.Combine(currentPath, matchedName);
                    logicPath = Path.Combine(logicPath, parts[i]);
                }

                // When every component is resolved, the walked path is returned without adding a
                // mapping.
                return currentPath;
            }
        }

        public string PhysicalFilename
        {
            get
            {
                // Each read reruns the full resolution in PhysicalPath.
                var fn = Path.GetFileName(PhysicalPath);
                return fn;
            }
        }

        public void Initialize(FileOperations fileOps, string filename)
        {
            // Some callers pass a path with a leading separator.
            if (filename.StartsWith("\\")) filename = filename.Substring(1);

            // We need at least the VolumeName
            var values = Path.Split(filename);
            // The first segment is the volume name and selects the desktop location.
            DesktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(values[0]);

            switch (values.Length)
            {
                case 1:
                    // Request on the root
                    VirtualDirPath = string.Empty;
                    VirtualFilename = string.Empty;
                    break;

                case 2:
                    // Request on the root of a "drive"
                    VirtualDirPath = string.Empty;
                    VirtualFilename = values[1];
                    break;

                case 3:
                    // The minimum of an actual path
                    VirtualDirPath = values[1];
                    VirtualFilename = values[2];
                    break;

                default:
                    // Node added or filename is more "complex".
                    VirtualDirPath = Path.Join(values, 1, values.Length - 2);
                    VirtualFilename = values[values.Length - 1];
                    break;
            }
        }

        /// <summary>
        /// Gets the logical path of a physical path.
        /// </summary>
        public static string GetVirtualPath(string physicalPath)
        {
            // "C:\x\y" becomes "\x\y". A path without a drive colon in its second position, or
            // with only one character, is returned unchanged.
            var virtualPath = physicalPath.Length > 1 && physicalPath[1] == ':'
                    ? physicalPath.Substring(2)
                    : physicalPath;

            return virtualPath;
        }
    }
}
