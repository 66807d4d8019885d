/*
 * Detects consumer OneDrive folders. GetPaths prefers the base loader's next-generation paths and
 * falls back to the Personal account folder in the registry, caching the result in oneDrivePaths
 * under oneDrivePathsLock. GetDisplayName builds names from that cache and fills it on first use.
 * IsPersonalVaultLink recognises Personal Vault shortcut files by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Microsoft.Win32;
using Path = Fenvivia.Common.IO.Path;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;

namespace Rentevia.Desktop.Locations
{
    public class OneDriveProviderLoader : AbstractOneDriveProviderLoader
    {
        private string[] oneDrivePaths;
        private readonly object oneDrivePathsLock = new object();
        private readonly Regex oneDriveRegex = new Regex("cid=([0-9A-Fa-f]+)");

        /// <summary>
        /// Personal Vault link names in English and German forms. personalVaultLinkNames holds the
        /// same names with any extension stripped, for comparison.
        /// </summary>
        static readonly string[] personalVaultLinks = new[]
        {
            "- Personal Vault (Locked)",
            "- Personal Vault (Unlocked)",
            "- Personal Vault (Closed)",
            "Persoenlicher Tresor (Gesperrt)",
            "Persoenlicher Tresor (Entsperrt)",
            "Persoenlicher Tresor (Geschlossen)"
        };
        static readonly string[] personalVaultLinkNames = personalVaultLinks.Select(l => Path.GetFileNameWithoutExtension(l)).ToArray();

        public override Identifier Ids => ProviderIds.OneDrive;

        protected override Regex AccountSubkeyRegex => oneDriveRegex;
        public override AbstractProviderLoader.Priority ActivationPriority => AbstractProviderLoader.Priority.VeryHigh;

        public override AuthenticatorType StorageType => AuthenticatorType.Graph;

        public override bool SyncStatusEnabled => true;
        public override bool SupportsMultipleLocations => true;
        public override bool MobileLocationLinkSupported => true;
        public override bool ShareSecurePublicLinkSupported => true;

        public override bool IsSyncAppRunning() => Process.GetProcessesByName("OneDriveSetup").Length != 0;

        public override string GetDisplayName(string path)
        {
            lock (oneDrivePathsLock)
            {
                if (oneDrivePaths == null)
                {
                    GetPaths();
                }

                return GetDisplayName(path, oneDrivePaths, Name);
            }
        }

        /// <summary>
        /// With exactly one folder, prefixes Name and the separator unless the folder name already
        /// starts with Name. If Name is OneDrive, ...\Personal becomes OneDrive, separator,
        /// Personal, while ...\OneDrive stays OneDrive. With no folders or several, a name that is
        /// collision-free against the other folders is used.
        /// </summary>
        static string GetDisplayName(string path, string[] paths, string name)
        {
            if (paths != null && paths.Length == 1)
            {
                string fileName = Path.GetFileName(path);
                if (!fileName.CaseInsensitiveStartsWith(name))
                {
                    return name + LocationUtils.NameSeperator + fileName;
                }
                return fileName;
            }

            return LocationUtils.GetCollisionFreeFolderName(path, paths?.Except(new[] { path }).ToArray());
        }

        public override List<string> GetPaths()
        {
            lock (oneDrivePathsLock)
            {
                var paths = GetNextGenPaths();

                // Falls back to the old registry path when next-gen detection returns null or an
                // empty list.
                if (paths == null || !paths.Any())
                {
                    paths = GetOldPath();
                }

                // Caches an empty array instead of null, so GetDisplayName runs detection at most
                // once when nothing is found.
                this.oneDrivePaths = paths?.ToArray() ?? Array.Empty<string>();
                return paths;
            }
        }

        /// <summary>
        /// Public so the business loader can exclude this folder. Any registry error is logged and
        /// yields null.
        /// </summary>
        public List<string> GetOldPath()
        {
            try
            {
                using (RegistryKey accounts = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\OneDrive\Accounts"))
                {
                    if (TryGetUserFolder(accounts, "Personal", out var res))
                    {
                        return new List<string> { res };
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                Log.ProviderDetection.Error(Name + " (GetOldPath)", e);

                return null;
            }
        }

        public bool IsPersonalVaultLink(string physicalPath, FileAttributes attributes)
        {
            // Hidden files and directories never count as vault links.
            if (attributes.HasFlag(Fenvivia.Common.IO.FileAttributes.Hidden) || attributes.HasFlag(Fenvivia.Common.IO.FileAttributes.Directory))
            {
                return false;
            }

            string fileName = Path.GetFileNameWithoutExtension(physicalPath);
            return personalVaultLinkNames.CaseInsensitiveContains(fileName);
        }
    }
}
