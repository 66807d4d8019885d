/*
 * Detects mapped network drives as desktop locations, but only when automatic network-drive
 * detection is on in the settings. GetPaths reads the mapped drive roots and their details from
 * the registry helper and checks whether each root supports the modern file API. It keeps only the
 * roots that pass TryGetReadAccess. Detected drives are not auto-enabled and are kept when they
 * disappear or stop being detected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Common.IO;
using Rentevia.Core;
using Rentevia.Desktop.Exceptions;
using DirectoryInfo = System.IO.DirectoryInfo;
using Directory = Fenvivia.Common.IO.Directory;
using Path = Fenvivia.Common.IO.Path;
using File = Fenvivia.Common.IO.File;
using FileAttributes = System.IO.FileAttributes;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations
{
    public class NetworkDriveProviderLoader : AbstractProviderLoader
    {
        public override Priority ActivationPriority => Priority.Low;
        public override bool RemoveWhenNotExistingOrNoLongerDetected => false;
        public override bool SyncStatusEnabled => false;
        public override bool LongDetectionTime => true;

        protected override string GetVirtualDesktopIniContentString() => "CLSID={F47A9AAA-1AD9-44A2-A1BD-D26A7D1B6DA4}; {F47A9AAA-1AD9-44A2-A1BD-D26A7D1B6DA4}\r\nConfirmFileOp=0\r\n";

        public override Identifier Ids => ProviderIds.NetworkDrive;
        public override bool SupportsMultipleLocations => true;

        public override bool AutoEnableOnDetection => false;

        public override string GetDisplayName(string path) => path.GetFolderNameForDrive();

        public override bool GetModernFileApiSupported(string path)
        {
            // Probes with a timeout argument of 3000, the same value TryGetReadAccess takes by
            // default.
            return NetworkUtils.IsModernFileApiSupported(path, 3000);
        }

        public override List<string> GetPaths()
        {
            // With auto-detection off, nothing is detected and null is returned without reading
            // the registry.
            if (!DefaultRenteviaSettings.Instance.ApplicationSettings.AutoDetectNetworkDrives)
            {
                return null;
            }

            var paths = new List<string>();
            var existingRoots = Fenvivia.Common.IO.RegistryUtils.Network.GetMappedDriveRoots();
            foreach (var root in existingRoots)
            {
                var details = Fenvivia.Common.IO.RegistryUtils.Network.GetMappedDriveInfo(root);
                // Roots with no drive details are skipped silently; roots without read access are
                // skipped with a warning below.
                if (details == null)
                {
                    continue;
                }

                bool modernFileApiSupported = GetModernFileApiSupported(root);
                if (!TryGetReadAccess(details, modernFileApiSupported, out var ex))
                {
                    Log.ProviderDetection.Warn($"No read access for network drive: {root}", ex);
                    continue;
                }

                paths.Add(root);
            }

            // Returns null rather than an empty list when no drive qualifies.
            return paths.Count > 0 ? paths : null;
        }

        /// <summary>
        /// Returns true unless probing the drive throws an exception that the inner filter does not
        /// absorb. That failure comes back through ex with a false result.
        /// </summary>
        static bool TryGetReadAccess(Fenvivia.Common.IO.RegistryUtils.Network.MappedDriveInfo info, bool modernFileApiSupported, out Exception ex, int timeout = 3000)
        {
            try
            {
                var directory = new DirectoryInfo(info.DriveRoot);
                try
                {
                    // WebDAV drives and drives without modern file API support are probed by
                    // enumerating at most one entry on a separate task bounded by timeout. Other
                    // drives are probed by reading the directory's access control.
                    if (!modernFileApiSupported || info.IsWebDAVProvider)
                    {
                        TaskHelper.ExecuteOnNewTask(timeout, c => directory.EnumerateFileSystemInfos().FirstOrDefault());
                    }
                    else
                    {
                        directory.GetAccessControl();
                    }
                }
                catch (Exception e) when (NativeMethods.GetCodeFromException(e) is uint code && (code == 1326u || (code == 5u && directory.Attributes.HasFlag(FileAttributes.ReadOnly))))
                {
                    // NetworkCredential does not seem to work properly for accessing a read only drive on the network
                    // -> workaround by ignoring this exception and assume read access => GetFileSystemInfos also throws in this case because of the wrong credentials
                }

                ex = null;
                return true;
            }
            catch (Exception e)
            {
                ex = e;
                return false;
            }
        }
    }
}
