/*
 * Discovers OneDrive sync folders from the current user's registry. It lists the account subkeys
 * under the Accounts key whose names match a regex supplied by each derived provider. For each
 * account it reads the UserFolder value and records that folder's cloud files flag. Only folders
 * that exist on disk are returned.
 */
using Rentevia.Desktop.IO;
using Microsoft.Win32;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Alphaleonis.Win32.Filesystem;
using Rentevia.UI.WPF;
using SecFileAttributes = Fenvivia.Common.IO.FileAttributes;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Base class for all OneDrive (Business) providers
    /// </summary>
    public abstract class AbstractOneDriveProviderLoader : AbstractCloudFilesApiProviderLoader
    {
        protected const string NextGenPath = @"Software\Microsoft\OneDrive\Accounts";

        protected AbstractOneDriveProviderLoader()
        {
        }

        protected abstract Regex AccountSubkeyRegex { get; }

        /// <summary>
        /// Returns null when the Accounts key is missing or any error occurs; errors are logged.
        /// Returns an empty list when no account yields an existing folder.
        /// </summary>
        protected List<string> GetNextGenPaths()
        {
            try
            {
                var paths = new List<string>();

                using (var accountsKey = OpenNextGenKey())
                {
                    if (accountsKey == null)
                    {
                        return null;
                    }

                    // The regex comes from the derived class, so each provider picks out only its
                    // own kind of account.
                    var subKeyNames = GetSubKeyNames(accountsKey, AccountSubkeyRegex);

                    foreach (var subKeyName in subKeyNames)
                    {
                        string userFolder;

                        if (TryGetUserFolder(accountsKey, subKeyName, out userFolder))
                        {
                            paths.Add(userFolder);
                        }
                    }

                    return paths;
                }
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Error(Name + " NextGen paths not found", ex);
                return null;
            }
        }

        protected static string[] GetSubKeyNames(RegistryKey key, Regex filterRegex)
        {
            return key.GetSubKeyNames().Where(name => filterRegex.IsMatch(name)).ToArray();
        }

        protected RegistryKey OpenNextGenKey()
        {
            return Registry.CurrentUser.OpenSubKey(NextGenPath);
        }

        protected bool GetCloudFilesEnabled(RegistryKey subKey)
        {
            // A missing value defaults to 1, so the cloud files API counts as enabled unless it is
            // explicitly set to zero.
            return Convert.ToBoolean(subKey.GetValue("EnableFileStatusCloudFiles", 1));
        }

        /// <summary>
        /// Fails for a missing subkey or a blank UserFolder. The cloud files flag is stored before
        /// the existence check, so a configured but absent folder still has its state recorded yet
        /// returns false. Any exception leaves path null.
        /// </summary>
        protected bool TryGetUserFolder(RegistryKey key, string subKeyName, out string path)
        {
            try
            {
                using (var subKey = key?.OpenSubKey(subKeyName))
                {
                    path = subKey?.GetValue("UserFolder") as string;

                    if (string.IsNullOrWhiteSpace(path))
                    {
                        return false;
                    }

                    UpdateCloudFilesEnabled(path, GetCloudFilesEnabled(subKey));

                    return Fenvivia.Common.IO.Directory.Exists(path);
                }
            }
            catch (Exception)
            {
                path = null;

                return false;
            }
        }
    }
}
