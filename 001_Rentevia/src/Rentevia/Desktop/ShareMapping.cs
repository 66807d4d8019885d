/*
 * Represents a shared folder as a mapping between a decrypted name, an encrypted name, the .lnk
 * shortcut file path and the folder the shortcut points to. The Dropbox collector reads existing
 * .lnk files in each descriptor's directory. The SharePoint collector derives both names from the
 * folder layout through regexes, '#'-separated folder names or a per-Cid mapping text file, then
 * places the shortcut under the library's ShortcutDirectory. RecreateMapping writes the shortcut
 * to FullPath at MappingFilePath, and DeleteMapping removes it. A failure on one entry is logged
 * and that entry skipped, so collection goes on with the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Directory = Fenvivia.Common.IO.Directory;
using File = Fenvivia.Common.IO.File;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop
{
    internal sealed class ShareMapping
    {
        public readonly string DecryptedName;

        public readonly string EncryptedName;

        public readonly string MappingFilePath;

        public readonly string FullPath;

        private ShareMapping(string decryptedName, string encryptedName, string mappingFilePath, string fullPath)
        {
            // Trailing periods are dropped, so for example "Docs.." is stored as "Docs".
            // MappingFilePath is stored as given.
            DecryptedName = decryptedName.TrimEnd('.');
            EncryptedName = encryptedName.TrimEnd('.');
            MappingFilePath = mappingFilePath;
            FullPath = fullPath;
        }

        /// <summary>
        /// Group 1 is the text before the first tab and group 2 is relPath, because .NET numbers
        /// unnamed groups before named ones. For example, "Enc\tDocs (x) (/srv/Docs)" gives "Enc"
        /// and "Docs".
        /// </summary>
        private static readonly Regex _regexDropboxChanged = new Regex(@"^([^\t]+)\t(?<relPath>.+)" + ' ' + @"\((?<date>.*?)\)" + ' ' + @"\((?<serverPath>.+)\)$");

        private static readonly Regex _regexDropboxV2 = new Regex(@"^(?<relPath>.+)" + ' ' + @"\((?<date>.*?)\)" + ' ' + @"\((?<serverPath>.+)\)$");

        /// <summary>
        /// Holds a folder per account, each containing a &lt;Cid&gt;.txt file that
        /// TryGetPathFromMappingV1 falls back to.
        /// </summary>
        private static readonly string DropboxMappingDirectory = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), "Rentevia", "config", "shares");

        public override string ToString()
        {
            return DecryptedName;
        }

        public void RecreateMapping()
        {
            var shortcut = new Shortcut(FullPath);
            shortcut.Write(MappingFilePath);
        }

        public void DeleteMapping()
        {
            File.Delete(MappingFilePath, false);
        }

        /// <summary>
        /// The decrypted name is the .lnk file name without its extension, the encrypted name comes
        /// from the descriptor, and FullPath is the shortcut's target. The entries are copied to a
        /// list before the loop starts.
        /// </summary>
        public static List<ShareMapping> CollectFromMappings(List<DropboxPathDescriptor> dropboxSupport)
        {
            var mappings = new List<ShareMapping>();
            foreach (var descriptor in dropboxSupport)
            {
                foreach (var pathAndShortcutPath in Directory
                      .GetFileSystemEntryInfos(descriptor.Path, false)
                      .Where(x => x.Extension.Equals(".lnk", StringComparison.OrdinalIgnoreCase))
                      .ToList())
                {
                    try
                    {
                        var shortcut = Shortcut.Parse(pathAndShortcutPath);
                        var decName = Path.RemoveExtension(pathAndShortcutPath.FileName);
                        mappings.Add(new ShareMapping(decName, descriptor.EncryptedName, pathAndShortcutPath.FullPath, shortcut.TargetPath));
                    }
                    catch (Exception e)
                    {
                        Log.ProviderDetection.Error("Failed to parse/create Shortcut Mapping for " + pathAndShortcutPath.FullPath, e);
                    }
                }
            }

            return mappings;
        }

        public static List<ShareMapping> CollectFromMappings(Library library, List<SharePointPath> sharePointPaths)
        {
            var mappings = new List<ShareMapping>();
            // Only sites of the library's account are considered in both passes.
            var sites = sharePointPaths.Where(x => x.AccountName == library.AccountName).ToArray();

            // The first pass applies the V1 rules to each site path that exists.
            foreach (var sharePointPath in FilterValidPaths(sites))
            {
                try
                {
                    if (!TryGetPathFromMappingV1(sharePointPath, out var encryptedPath, out var decryptedPath))
                    {
                        Log.ProviderDetection.Warn(string.Format("Could not find a mapping for {0}", sharePointPath), null);
                        continue;
                    }

                    var mappingFilePath = GetMappingFilePath(library, encryptedPath, decryptedPath);
                    mappings.Add(new ShareMapping(decryptedPath, encryptedPath, mappingFilePath, sharePointPath.Value));
                }
                catch (Exception e)
                {
                    Log.ProviderDetection.Error(string.Format("Failed to parse/create Shortcut Mapping for {0}", sharePointPath), e);
                }
            }

            // The second pass looks at every existing subfolder of every site in sites, not just
            // sites the first pass skipped, and applies the V2 rules to each.
            foreach (var remainingSite in sites)
            {
                try
                {
                    var folders = Directory.GetFileSystemEntryInfos(remainingSite.Value, false)
                        .Where(x => x.IsDirectory)
                        .Select(x => new SharePointPath(remainingSite.Cid, remainingSite.AccountName, remainingSite.TenantName, x.FullPath))
                        .ToArray();

                    foreach (var folder in FilterValidPaths(folders))
                    {
                        if (!TryGetPathFromMappingV2(folder, out var encryptedPath, out var decryptedPath))
                        {
                            Log.ProviderDetection.Warn(string.Format("Could not find a mapping for {0}", folder), null);
                        }
                        else
                        {
                            var mappingFilePath = GetMappingFilePath(library, encryptedPath, decryptedPath);
                            mappings.Add(new ShareMapping(decryptedPath, encryptedPath, mappingFilePath, folder.Value));
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.ProviderDetection.Error(string.Format("Failed to collect Shortcut Mappings in {0}", remainingSite), e);
                }
            }

            return mappings;
        }

        private static SharePointPath[] FilterValidPaths(SharePointPath[] sharePointPaths)
        {
            // Null entries and paths whose directory does not exist are dropped.
            return sharePointPaths.Where(x => x != null && Directory.Exists(x.Value)).ToArray();
        }

        /// <param name="sharePointPath">The current Sharepoint path as known by Rentevia</param>
        /// <param name="encryptedPath">The encrypted path in the Sharepoint</param>
        /// <param name="decryptedPath">The decrypted path in the Sharepoint</param>
        private static bool TryGetPathFromMappingV1(SharePointPath sharePointPath, out string encryptedPath, out string decryptedPath)
        {
            encryptedPath = null;
            decryptedPath = null;
            // Two levels up from the site path. For example, "D:\S\Enc#Docs\Sub\Leaf" gives
            // "D:\S\Enc#Docs", whose file name "Enc#Docs" is then parsed.
            var possibleEncryptedFolderName = Path.GetDirectoryName(Path.GetDirectoryName(sharePointPath.Value));
            var decryptedName = Path.GetFileName(possibleEncryptedFolderName);
            // The changed-format regex is only tried when Count reports at most one "#".
            if (decryptedName.Count("#", false) <= 1)
            {
                var fileNameMatch = _regexDropboxChanged.Match(decryptedName);
                if (fileNameMatch.Success)
                {
                    encryptedPath = fileNameMatch.Groups[1].Value;
                    decryptedPath = fileNameMatch.Groups[2].Value;
                    return true;
                }
            }

            var match = _regexDropboxV2.Match(decryptedName);

            if (match.Success)
            {
                encryptedPath = match.Groups[1].Value;
                decryptedPath = match.Groups[2].Value;
                return true;
            }

            // Last resort: a line in <DropboxMappingDirectory>\<AccountName>\<Cid>.txt, read as
            // UTF-16.
            var cidMapingFile = Path.Combine(new[] { DropboxMappingDirectory, sharePointPath.AccountName, sharePointPath.Cid + ".txt" });
            try
            {
                var mappings = File.ReadAllLines(cidMapingFile, Encoding.Unicode);

                // A line must be "#", then the full escaped grandparent path, a tab and the
                // decrypted name, optionally followed by "\r".
                var encryptedPathRegex = new Regex("^#" + Regex.Escape(possibleEncryptedFolderName) + "\t([^\t]+)\r?$");

                var directoryNameMapping = mappings.Select(m => encryptedPathRegex.Match(m)).FirstOrDefault(m => m != null && m.Success);
                if (directoryNameMapping == null)
                {
                    Log.ProviderDetection.Warn($"Could not find a directory mapping entry for '{sharePointPath.Value}' in '{cidMapingFile}'. Mapping content is: ", null);
                    Log.ProviderDetection.Warn(string.Join("\n", mappings), null);

                    return false;
                }

                // Removes "#" plus the mapped name from the folder name. For example, "Enc#Docs"
                // with mapped name "Docs" leaves encryptedPath "Enc".
                encryptedPath = decryptedName.Replace("#" + directoryNameMapping.Groups[1].Value, string.Empty);
                decryptedPath = directoryNameMapping.Groups[1].Value;

                return true;
            }
            catch (Exception e)
            {
                // A missing or unreadable file ends here with false, and both out values stay
                // null.
                Log.ProviderDetection.Warn($"V2 Mapping file was not found or corrupt. Path {cidMapingFile}", e);

                return false;
            }
        }

        private static bool TryGetPathFromMappingV2(SharePointPath sharePointPath, out string encryptedPath, out string decryptedPath)
        {
            // For example, folder "D:\R\EncDocs#9\Docs\a\b" gives encryptedFolder
            // "D:\R\EncDocs#9\Docs", decryptedPath "Docs" and parent name "EncDocs#9".
            var encryptedFolder = Path.GetDirectoryName(Path.GetDirectoryName(sharePointPath.Value));
            decryptedPath = Path.GetFileName(encryptedFolder);
            var parentFolderName = Path.GetFileName(Path.GetDirectoryName(encryptedFolder));

            // The split is at the last "#", so "EncDocs#9" yields "EncDocs". Without a "#" both
            // outputs are null.
            var separatorIndex = parentFolderName.LastIndexOf("#", StringComparison.Ordinal);
            if (separatorIndex < 0)
            {
                encryptedPath = null;
                decryptedPath = null;
                return false;
            }

            encryptedPath = parentFolderName.Substring(0, separatorIndex);

            // Strips the decrypted name from the end when at least one character comes before it,
            // so "EncDocs" becomes "Enc" while "Docs" alone stays as it is. Either way the method
            // returns true.
            var match = new Regex("^(.+)" + Regex.Escape(decryptedPath) + "$").Match(encryptedPath);
            if (match.Success)
            {
                encryptedPath = match.Groups[1].Value;
            }

            return true;
        }

        private static string GetMappingFilePath(Library library, string encryptedPath, string decryptedPath)
        {
            // For example, encryptedPath "Enc" and decryptedPath "Docs" give
            // <ShortcutDirectory>\Enc\Docs.lnk.
            return Path.Combine(new[] { library.ShortcutDirectory, encryptedPath, Path.AddExtension(decryptedPath, ".lnk") });
        }
    }
}
