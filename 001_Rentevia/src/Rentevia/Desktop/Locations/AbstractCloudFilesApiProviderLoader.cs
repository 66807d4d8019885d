/*
 * Shared base for sync providers whose folders can hold on-demand placeholder files. It records,
 * per sync-root path, whether the cloud files API is enabled, and pushes that flag to the matching
 * desktop location once application services are initialized. Lookups lazily fill the table
 * through GetPaths. It also maps a file's pin and recall attributes to an on-demand state, and
 * reports directories as local.
 */
using Rentevia.Desktop.IO;
using Microsoft.Win32;
using Fenvivia.Common.Logging;
using System.Collections.Generic;
using Alphaleonis.Win32.Filesystem;
using Rentevia.UI.WPF;
using SecFileAttributes = Fenvivia.Common.IO.FileAttributes;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Base class for Cloud Files Api provider loaders.
    /// </summary>
    public abstract class AbstractCloudFilesApiProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Created on first use and keyed by the exact path string, using the default
        /// case-sensitive comparer.
        /// </summary>
        private Dictionary<string, bool> _cloudFilesApiState;
        private readonly object _lock = new object();

        protected AbstractCloudFilesApiProviderLoader()
        {
        }

        public abstract override bool IsSyncAppRunning();

        public override bool DownloadOnDemandFilesSupported
        {
            get { return true; }
        }

        /// <summary>
        /// A later call for the same path overwrites the earlier flag. The desktop location is
        /// updated outside the lock, and only when services are initialized and a location matches
        /// the path.
        /// </summary>
        protected void UpdateCloudFilesEnabled(string path, bool cloudFilesEnabled)
        {
            lock (_lock)
            {
                if (_cloudFilesApiState == null)
                {
                    _cloudFilesApiState = new Dictionary<string, bool>();
                }

                _cloudFilesApiState[path] = cloudFilesEnabled;
            }

            if (BCApp.ServicesHolder.Initialized)
            {
                var desktopLocationManager = DesktopLocationManager.Instance;

                if (desktopLocationManager != null)
                {
                    var desktopLocation = desktopLocationManager.GetValidDesktopLocationForPhysicalPath(path);

                    if (desktopLocation != null)
                    {
                        desktopLocation.OnDemandFilesSupported = cloudFilesEnabled;
                    }
                }
            }
        }

        /// <summary>
        /// If the table has never been filled, GetPaths is called first, and its path discovery can
        /// populate it through UpdateCloudFilesEnabled. An unknown path reports false.
        /// </summary>
        public override bool GetOnDemandFilesSupported(string path)
        {
            if (_cloudFilesApiState == null)
            {
                GetPaths();
            }

            lock (_lock)
            {
                bool cloudFilesEnabled;

                if (_cloudFilesApiState != null && _cloudFilesApiState.TryGetValue(path, out cloudFilesEnabled))
                {
                    return cloudFilesEnabled;
                }

                return false;
            }
        }

        /// <summary>
        /// Pinned files count as Local. Otherwise, Unpinned, RecallOnDataAccess or RecallOnOpen
        /// makes the file Online, and a file with none of these flags is OnlineCached.
        /// </summary>
        public override OnDemandState GetOnDemandStateOfFile(string path, Fenvivia.Common.IO.FileSystemEntryInfo info)
        {
            if (info.Attributes.HasFlag(SecFileAttributes.Pinned))
            {
                return OnDemandState.Local;
            }
            else
            {
                var recallOnDataAccessSet = info.Attributes.HasFlag(SecFileAttributes.Unpinned);
                var cachedOnly = info.Attributes.HasFlag(SecFileAttributes.RecallOnDataAccess) || info.Attributes.HasFlag(SecFileAttributes.RecallOnOpen);

                if (recallOnDataAccessSet || cachedOnly)
                {
                    return OnDemandState.Online;
                }
                else
                {
                    return OnDemandState.OnlineCached;
                }
            }
        }

        public override OnDemandState GetOnDemandStateOfDirectory(string path)
        {
            return OnDemandState.Local;
        }
    }
}
