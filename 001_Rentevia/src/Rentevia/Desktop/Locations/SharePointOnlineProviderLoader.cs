using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using System.Security.Cryptography;
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Locations.ProviderLoader;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// One SharePoint sync folder together with the registry account key, account name and tenant
    /// it was found under.
    /// </summary>
    public class SharePointPath
    {
        public string Cid;
        public string AccountName;
        public string TenantName;
        public string Value;

        public SharePointPath
        (
            string cid,
            string accountName,
            string tenantName,
            string value
        )
        {
            Cid = cid;
            AccountName = accountName;
            TenantName = tenantName;
            Value = value;
        }

        public SharePointPath WithNewValue(string newValue) =>
            new SharePointPath(Cid, AccountName, TenantName, newValue);

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// The three identity strings are compared case-sensitively, but Value goes through
        /// Path.IsEqual. These fields must not be null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;

            SharePointPath other = (SharePointPath)obj;
            return Cid.Equals(other.Cid) && AccountName.Equals(other.AccountName) && TenantName.Equals(other.TenantName) && Path.IsEqual(Value, other.Value);
        }

        public override int GetHashCode()
        {
            // Value uses the plain string hash, so two values that Path.IsEqual treats as equal
            // but spell differently may hash apart.
            return ((((Cid.GetHashCode() * 397) ^ AccountName.GetHashCode()) * 397) ^ TenantName.GetHashCode()) * 397 ^ Value.GetHashCode();
        }
    }

    public class SharePointProviderLoader : AbstractOneDriveProviderLoader
    {
        /// <summary>
        /// Stores a cache of all detected OneDrive paths
        /// </summary>
        protected List<SharePointPath> _sharePointSyncPaths;

        /// <summary>
        /// Gets the synchronisation lock for the list of holen sync pass
        /// </summary>
        protected readonly object _sharePointSyncPathsLock = new object();

        private readonly Regex _accountSubkeyRegex = new Regex(df.aof(1695630595));

        /// <summary>
        /// Gets the unique identifier of the provider
        /// </summary>
        public override Identifier Ids => ProviderIds.SharePoint;

        /// <summary>
        /// Gets registry regex for account
        /// </summary>
        protected override Regex AccountSubkeyRegex => _accountSubkeyRegex;

        /// <summary>
        /// Gets the activation priority of the provider
        /// </summary>
        public override Priority ActivationPriority => Priority.VeryHigh;

        public override AuthenticatorType StorageType => AuthenticatorType.Graph;

        /// <summary>
        /// Gets value indicating whether this provider supports synchronization status checks
        /// </summary>
        public override bool SyncStatusEnabled => true;

        /// <summary>
        /// Gets value indicating whether this provider supports multiple locations
        /// </summary>
        public override bool SupportsMultipleLocations => true;

        /// <summary>
        /// Gets value indicating whether this provider supports the creation of a Secure Public Share Link
        /// </summary>
        public override bool ShareSecurePublicLinkSupported => false;

        /// <summary>
        /// Gets value indicating whether this provider supports the creation of a Mobile Location Link
        /// </summary>
        public override bool MobileLocationLinkSupported => false;

        public override string GetDisplayName(string path)
        {
            return Name + ": " + GetFolderName(path);
        }

        /// <summary>
        /// Retrieves the name of the top most directory in a path.
        /// </summary>
        /// <param name="path">The path to retrieve the folder name from.</param>
        /// <returns>The name of the top most directory.</returns>
        public override string GetFolderName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// Retrieves the business name of the cloud provider, which is the folder name of the path.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="businessName"></param>
        /// <returns></returns>
        public override bool TryGetBusinessName(string path, out string businessName)
        {
            businessName = Path.GetFileName(path);
            return true;
        }

        /// <summary>
        /// Checks if the sync app is running for the current user.
        /// </summary>
        public override bool IsSyncAppRunning()
        {
            return Process.GetProcessesByName("SPOStub").Length > 0;
        }

        public override List<string> GetPaths()
        {
            var results = GetPotentialSyncPaths();

            return results?.Select(p => p.Value).ToList();
        }

        internal List<SharePointPath> GetPotentialSyncPaths()
        {
            lock (_sharePointSyncPathsLock)
            {
                // Registry paths are kept only when they start with a detected next-generation
                // path. With none detected, every path is dropped.
                var nextGenPaths = GetNextGenPaths() ?? new List<string>();
                if (TryGetSharePointPaths(out var array))
                {
                    // The cache is replaced on each call and set to null on failure, all under the
                    // lock.
                    _sharePointSyncPaths = array
                        .Where(p => nextGenPaths.Any(p.Value.StartsWith))
                        .ToList();
                    // Each item is copied with WithNewValue and then de-duplicated through Equals
                    // and GetHashCode. An empty result becomes null.
                    var result = _sharePointSyncPaths.Select(p => p.WithNewValue(p.Value)).Distinct().ToList();
                    return result.Any() ? result : null;
                }

                _sharePointSyncPaths = null;
                return null;
            }
        }

        /// <summary>
        /// The folders the client syncs each account's tenant libraries into (the parent of the
        /// libraries' folders), one per account and tenant as Microsoft Graph serves them; null when
        /// no library was detected.
        /// </summary>
        protected List<SharePointPath> GetSharePointGraphSyncRootPaths()
        {
            return GetPotentialSyncPaths()?.Select(p => p.WithNewValue(Path.GetDirectoryName(p.Value))).Distinct().ToList();
        }

        /// <summary>
        /// Walks account keys whose names match AccountSubkeyRegex, then their Tenants keys. Each
        /// tenant's value names that exist as paths become sync paths.
        /// </summary>
        private bool TryGetSharePointPaths(out SharePointPath[] array)
        {
            array = null;
            try
            {
                var paths = new List<SharePointPath>();
                using (var onedriveRegistryKey = OpenNextGenKey())
                {
                    if (onedriveRegistryKey == null)
                    {
                        // A missing root key reports failure, which clears the cache.
                        return false;
                    }

                    var subkeyNames = GetSubKeyNames(onedriveRegistryKey, AccountSubkeyRegex);
                    foreach (var cid in subkeyNames)
                    {
                        // OpenSubKey can return null here, and that null is caught below, which
                        // makes the whole scan return false.
                        using (var accountSubKey = onedriveRegistryKey.OpenSubKey(cid))
                        {
                            var accountName = (string)accountSubKey.GetValue(df.aof(1695635997)) ?? string.Empty;
                            var cloudFilesEnabled = GetCloudFilesEnabled(accountSubKey);
                            using (var tenantRegistryKey = accountSubKey.OpenSubKey("Tenants"))
                            {
                                if (tenantRegistryKey == null)
                                {
                                    continue;
                                }

                                foreach (var tenantKeyName in tenantRegistryKey.GetSubKeyNames())
                                {
                                    using (var mountPointsRegistryKey = tenantRegistryKey.OpenSubKey(tenantKeyName))
                                    {
                                        if (mountPointsRegistryKey == null)
                                        {
                                            continue;
                                        }

                                        // This is a lazy query, so Path.Exists runs again for each
                                        // enumeration: once for the cloud-files update and once
                                        // for AddRange.
                                        var path = mountPointsRegistryKey.GetValueNames().Where(Path.Exists);
                                        // The cloud-files flag is recorded once per distinct
                                        // parent directory.
                                        foreach (var directory in path.Select(Path.GetDirectoryName).Distinct(Path.EqualityComparer))
                                        {
                                            UpdateCloudFilesEnabled(directory, cloudFilesEnabled);
                                        }

                                        paths.AddRange(path.Select(p => new SharePointPath(cid, accountName, tenantKeyName, p)));
                                    }
                                }
                            }
                        }
                    }
                    array = paths.ToArray();
                    return true;

                }
            }
            catch
            {
                // Any registry or access exception makes the whole scan count as failed, even when
                // some paths were already collected.
                return false;
            }
        }

        /// <summary>
        /// Throws if the given virtual path must not be decrypted.
        /// </summary>
        /// <param name="absoluteVirtualPath"></param>
        public override void ThrowIfDecryptionIsNotPossible(string absoluteVirtualPath)
        {
            // Decryption inside the Teams app-data folder is refused with a user-facing exception.
            if (MicrosoftTeamsProviderLoader.ContainsAppDataFolder(absoluteVirtualPath))
            {
                throw new Rentevia.Desktop.Exceptions.DecryptionRestrictionViolationException(SecStrings.DESC_FilesMicrosoftTeamsCannotDecrypted);
            }
        }
    }
}
