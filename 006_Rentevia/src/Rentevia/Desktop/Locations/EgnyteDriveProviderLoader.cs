/*
 * Locates the provider's mapped drives by reading drive letters from per-tenant registry subkeys
 * under the current user, turns each into a root path such as "Z:\", and names each location from
 * its volume label. GetPaths returns null both when no letter is found and when reading fails, so
 * callers cannot tell the two apart. GetName expects one of those root paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Core.Annotations;
using Microsoft.Win32;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class EgnyteDriveProviderLoader : AbstractProviderLoader
    {
        public EgnyteDriveProviderLoader()
        {
        }

        #region Private Member Variables

        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER, and each subkey beneath it is read as one
        /// tenant.
        /// </summary>
        private static readonly string EgnyteKeyPath = "SOFTWARE\\Egnyte\\ConfigFiles";
        #endregion

        #region Public Methods

        public override int ProviderId => ProviderIds.EgnyteDrive;

        public override string Scheme => "TGFwid{egnyte}";

        public override bool SupportsMultipleLocations => true;

        public override bool SyncStatusEnabled => true;

        protected override string Name => "Egnyte";

        protected override string ConfigIdentifier => "DriveWorkspace";

        public override byte[] GetVirtualDesktopIniContent()
        {
            return "[.ShellClassInfo]\r\nCLSID={E0C31FF3-08CA-4BBE-BD31-880042B8F774}\r\n".GetBytes();
        }
        public override string GetName(string path)
        {
            // Picks the drive whose name starts with the same letter as path, ignoring case, so
            // path must be non-empty. FirstOrDefault stops at the first match, so only that
            // drive's label is read.
            string volume = DriveInfo.GetDrives().
                Where(( s) => string.Equals(path[0].ToString(), s.Name.Substring(0, 1), StringComparison.OrdinalIgnoreCase)).
                Select(( s) => s.VolumeLabel).FirstOrDefault();
            // For example, "E:\" on a drive labelled Shared gives "Shared (E:)". With no matching
            // drive the label is null and formats as empty, giving " (E:)".
            string name = string.Format("{0} ({1}:)", volume, path[0]);
            return name;
        }

        public override List<string> GetPaths()
        {
            using (var egnyteKey = Registry.CurrentUser.OpenSubKey(EgnyteKeyPath))
            {
                try
                {
                    var list = new List<string>();
                    foreach (var subKeyName in egnyteKey.GetSubKeyNames())
                    {
                        using (var tenantKey = egnyteKey.OpenSubKey(subKeyName))
                        {
                            // Missing values and values that are not strings both become null here
                            // and are skipped below.
                            var tenant = tenantKey?.GetValue("DriveLetter") as string;
                            if (!string.IsNullOrWhiteSpace(tenant))
                            {
                                list.Add(string.Format(@"{0}:\", tenant));
                            }
                        }
                    }

                    // An empty result is reported as null rather than as an empty list.
                    if (list.Count == 0)
                    {
                        return null;
                    }

                    return list;
                }
                catch (Exception exception)
                {
                    Log.Settings.Error(string.Format("Error while searching for path for provider '{0}'", Name));
                    Log.Settings.Error(exception);
                }

                return null;
            }
        }

        #endregion
    }
}
