/*
 * Finds the local Dropbox sync roots and answers per-path questions about them for the provider
 * framework. GetPaths reads info.json from local or roaming application data and keeps every
 * account whose "path" or "host_mapped_path" names an existing folder. If that fails or finds
 * nothing, it falls back to GetPathLegacy, which decodes one line of dropbox.db. Both fill
 * _businessPathMapping, and TryGetWritableRoot reads it, so detection must run before writable
 * roots resolve. The encryption checks refuse Paper files and folders whose desktop.ini marks them
 * as team or shared folders. A directory's on-demand state is built from the states of its direct
 * files and falls back to its parent when it has no counted files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Desktop.Exceptions;
using Rentevia.FileSystem;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Rentevia.Common.IO;
using Rentevia.Assets.Strings;
using Rentevia.Desktop.IO;
using Fenvivia.Common.Serialization;

namespace Rentevia.Desktop.Locations
{
    public class DropboxProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Maps each detected root to the folder TryGetWritableRoot reports for it. Entries are
        /// added or overwritten on each scan but never removed, so roots found by earlier scans
        /// stay known.
        /// </summary>
        readonly Dictionary<string, string> _businessPathMapping = new Dictionary<string, string>();

        public DropboxProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.Dropbox;

        public override Priority ActivationPriority => Priority.VeryHigh;

        public override Fenvivia.Common.Storage.Declaration.AuthenticatorType StorageType => Fenvivia.Common.Storage.Declaration.AuthenticatorType.Dropbox;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => true;

        public override bool IsSyncAppRunning()
        {
            // Matches by process name only.
            return Process.GetProcessesByName("Dropbox").Length > 0;
        }

        public override bool MobileLocationLinkSupported => true;

        public override bool ShareSecurePublicLinkSupported => true;

        public override bool GetOnDemandFilesSupported(string path) => true;

        public override bool DownloadOnDemandFilesSupported => true;

        public override bool TryGetBusinessName(string path, out string businessName)
        {
            // A space, then a final parenthesised part starting with a word character, is taken as
            // the business name: "Dropbox (Team X)" gives "Team X", while "Dropbox" or "Dropbox
            // ()" gives no match.
            var match = Regex.Match(Path.GetFileName(path), ".* \\(([\\w][^)]*)\\)");

            if (!match.Success)
            {
                businessName = null;
                return false;
            }

            businessName = match.Groups[1].Value;
            return true;
        }

        public override bool TryGetWritableRoot(string path, out string writableRoot)
        {
            // Only paths recorded during detection succeed; a recorded path whose mapped folder no
            // longer exists still returns true, with the path itself as the root.
            if (_businessPathMapping.TryGetValue(path, out writableRoot))
            {
                writableRoot = Directory.Exists(writableRoot) ? writableRoot : path;
                return true;
            }

            return false;
        }

        private static void ThrowIfNotAllowed(string absoluteVirtualPath)
        {
            // Paper files are refused by both ThrowIfEncryptionIsNotPossible and
            // ThrowIfEncryptedCreationIsNotPossible.
            if (FileSystemUtils.IsDropboxPaperFile(absoluteVirtualPath))
            {
                throw new EncryptionRestrictionViolationException(string.Format(SecStrings.MSG_FilesXExistOnlyAsLinkCannotSaveEncryptInBc, Path.GetExtension(absoluteVirtualPath)));
            }
        }

        public override void ThrowIfEncryptionIsNotPossible(string absoluteVirtualPath)
        {
            ThrowIfNotAllowed(absoluteVirtualPath);

            // The path is treated as a folder, and its desktop.ini is parsed as JSON; a missing
            // file means no restriction.
            var desktopIniPath = Path.Combine(absoluteVirtualPath, "desktop.ini");

            if (!File.Exists(desktopIniPath))
            {
                return;
            }

            var desktopIni = File.ReadAllText(desktopIniPath);
            var dic = JsonParser.Instance.ReadDictionary(desktopIni);
            // Only the "team_folder" and "shared_folder" types block encryption; any other or
            // non-string type lets the call return normally.
            switch (dic["type"] as string)
            {
                case "team_folder":
                    throw new EncryptionRestrictionViolationException(SecStrings.TEXT_ProhibitedEncryption_Dropbox_TeamFolder);
                case "shared_folder":
                    throw new EncryptionRestrictionViolationException(SecStrings.TEXT_ProhibitedEncryption_Dropbox_SharedFolder);
            }
        }

        public override void ThrowIfEncryptedCreationIsNotPossible(string absoluteVirtualPath)
        {
            ThrowIfNotAllowed(absoluteVirtualPath);
        }

        public override string GetDisplayName(string path)
        {
            var fileName = Path.GetFileName(path);

            // With Name "Dropbox", a folder "Dropbox (Team X)" is shown unchanged, while "Work"
            // becomes "Dropbox: Work".
            if (!fileName.CaseInsensitiveContains(Name))
            {
                return Name + ": " + fileName;
            }

            return fileName;
        }

        public override List<string> GetPaths()
        {
            try
            {
                // Without info.json, the whole lookup falls back to dropbox.db.
                if (!TryGetConfigurationFilePath("info.json", out string infoJSONFile))
                {
                    return GetPathLegacy();
                }

                var dropboxInfoJSON = JsonParser.Instance.ReadDictionary(File.ReadAllText(infoJSONFile));
                var paths = new List<string>();
                // Each top-level value must be a dictionary; any other value throws, and the catch
                // below then uses the legacy lookup for the whole file.
                foreach (var value in dropboxInfoJSON.Values.Cast<Dictionary<string, object>>())
                {
                    if (value.ContainsKey("path"))
                    {
                        var path = value["path"] as string;
                        if (path != null && Directory.Exists(path))
                        {
                            paths.Add(path);
                            // An existing "path" maps to itself, or to its "host_mapped_path" when
                            // that key is present, even though that folder is not checked here.
                            _businessPathMapping[path] = path;

                            if (!value.ContainsKey("host_mapped_path"))
                            {
                                continue;
                            }

                            _businessPathMapping[path] = value["host_mapped_path"] as string;
                            continue;
                        }
                    }

                    // Reached when "path" is missing, not a string or not an existing folder; the
                    // host-mapped folder then becomes a root of its own.
                    if (!value.ContainsKey("host_mapped_path"))
                    {
                        continue;
                    }

                    var mappedPath = value["host_mapped_path"] as string;
                    if (mappedPath == null || !Directory.Exists(mappedPath))
                    {
                        continue;
                    }

                    _businessPathMapping[mappedPath] = mappedPath;

                    paths.Add(mappedPath);
                }

                // An info.json that yields no existing folder is treated like a missing one.
                return paths.Count > 0 ? paths : GetPathLegacy();
            }
            catch (Exception e)
            {
                Log.ProviderDetection.Warn("Not able to read 'info.json' (Dropbox 3.9.12.6+)", e);
                return GetPathLegacy();
            }
        }

        private static bool TryGetConfigurationFilePath(string name, out string path)
        {
            // Local application data is checked before roaming; when neither file exists, the out
            // value still holds the roaming candidate.
            path = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), "Dropbox", name);

            if (!File.Exists(path))
            {
                path = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ApplicationData), "Dropbox", name);
            }

            return File.Exists(path);
        }

        public List<string> GetPathLegacy()
        {
            try
            {
                if (!TryGetConfigurationFilePath("dropbox.db", out string dropboxDB))
                    return null;

                // The second line of dropbox.db is taken as a Base64 UTF-8 path; a file with fewer
                // lines throws and is logged, returning null.
                var base64Id = File.ReadAllLines(dropboxDB)[1];
                var bytes = Convert.FromBase64String(base64Id);
                var path = System.Text.Encoding.UTF8.GetString(bytes);

                if (!String.IsNullOrWhiteSpace(path) && Directory.Exists(path))
                {
                    // A legacy root always maps to itself.
                    _businessPathMapping[path] = path;
                    return new List<string> { path };
                }
            }
            catch (Exception e)
            {
                Log.ProviderDetection.Warn(e);
            }

            return null;
        }

        public override OnDemandState GetOnDemandStateOfFile(string path, FileSystemEntryInfo info)
        {
            // A file counts as on demand only when its reparse tag is the Smart Sync tag, not for
            // any reparse point.
            var isOnDemand = info.IsReparsePoint &&
                             // This handles cases where dropbox lets a reparse point dangling instead of deleting it
                             info.ReparsePointTag == ReparsePointTag.DropboxSmartSync;
            var isOffline = info.Attributes.HasFlag(FileAttributes.Offline);

            // Paper files are checked first, so they report OnlineCached whatever their
            // attributes.
            if (FileSystemUtils.IsDropboxPaperFile(info.FileName))
            {
                return OnDemandState.OnlineCached;
            }

            // Online needs both the Smart Sync tag and the Offline attribute; either alone gives
            // Local.
            if (isOnDemand && isOffline)
            {
                return OnDemandState.Online;
            }
            return OnDemandState.Local;
        }

        public override OnDemandState GetOnDemandStateOfDirectory(string path)
        {
            try
            {
                var infos = Directory.GetFileSystemEntryInfos(path, false);
                bool hasOnDemand = false;
                bool hasNoOnDemand = false;
                foreach (var info in infos)
                {
                    // Only this folder's files are counted: subdirectories, ignorable entries and
                    // names with the excluded-from-sync prefix are skipped.
                    if (info.IsDirectory || info.IsIgnorable() || FilenameHelper.HasExcludedFromSyncPrefix(info.FileName))
                    {
                        continue;
                    }

                    // OnlineCached counts as not on demand, so a folder of Paper files reads as
                    // Local.
                    var isOnDemand = GetOnDemandStateOfFile(info.FullPath, info) == OnDemandState.Online;

                    hasOnDemand |= isOnDemand;
                    hasNoOnDemand |= !isOnDemand;
                }

                // Three online files give Online, three local ones give Local, and two online plus
                // one local give Mixed.
                if (hasOnDemand && !hasNoOnDemand)
                {
                    return OnDemandState.Online;
                }
                else if (!hasOnDemand && hasNoOnDemand)
                {
                    return OnDemandState.Local;
                }
                else if (hasOnDemand && hasNoOnDemand)
                {
                    return OnDemandState.Mixed;
                }

                // With no counted files, the folder takes its parent's state; the walk stops and
                // returns Local when a path is its own parent.
                string parentPath = Path.GetDirectoryName(path);
                if (path == parentPath)
                {
                    return OnDemandState.Local;
                }
                return GetOnDemandStateOfDirectory(parentPath);
            }
            catch (Exception)
            {
                // Any failure, such as an unreadable folder, gives Invalid rather than throwing.
                return OnDemandState.Invalid;
            }
        }
    }
}
