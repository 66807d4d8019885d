using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// The mounted drive of one account of the streaming client. Its files stay online until they
    /// are opened; the files opened through the program are remembered as held locally.
    /// </summary>
    public class GoogleDriveVolume : IDisposable
    {
        private readonly HashSet<string> _hydratedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        public GoogleDriveVolume(string accountId, string virtualDirectoryPath)
        {
            AccountId = accountId;
            VirtualDirectoryPath = virtualDirectoryPath;
        }

        public string AccountId { get; }

        /// <summary>
        /// The account's name is not known to the program, so locations are named after the
        /// provider alone.
        /// </summary>
        public string AccountName => null;

        public string VirtualDirectoryPath { get; }

        /// <summary>
        /// The drive is still mounted where the client's data says.
        /// </summary>
        public bool HasBeenVerified() => Directory.Exists(VirtualDirectoryPath);

        /// <summary>
        /// New files are written to the top folder of the drive they are under (e.g. its My Drive
        /// folder).
        /// </summary>
        public bool TryGetWritableRootDirPath(string path, out string writableRoot)
        {
            writableRoot = null;
            if (!Path.IsParent(VirtualDirectoryPath, path))
            {
                return false;
            }

            var topFolder = Path.Split(path.Substring(VirtualDirectoryPath.Length)).FirstOrDefault(part => !string.IsNullOrEmpty(part));
            if (topFolder == null)
            {
                return false;
            }

            writableRoot = Path.Combine(VirtualDirectoryPath, topFolder);
            return Directory.Exists(writableRoot);
        }

        public void CreateFolderInDoNotExist(string path)
        {
            Directory.CreateIfNotExists(Path.GetDirectoryName(path));
        }

        public void MarkPathHydratedAndCheckIfGotPinned(string path)
        {
            lock (_lock)
            {
                _hydratedPaths.Add(path);
            }
        }

        public OnDemandState GetOnDemandStateOfFile(string path)
        {
            lock (_lock)
            {
                return _hydratedPaths.Contains(path) ? OnDemandState.OnlineCached : OnDemandState.Online;
            }
        }

        public OnDemandState GetOnDemandStateOfDirectory(string path)
        {
            lock (_lock)
            {
                var any = _hydratedPaths.Any(p => Path.IsParent(path, p));
                return any ? OnDemandState.Mixed : OnDemandState.Online;
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _hydratedPaths.Clear();
            }
        }

        public override string ToString() => VirtualDirectoryPath;
    }
}
