/*
 * Gives the Box Drive client's locations by passing two candidate sync_index.db paths under local
 * application data to the inherited GetPathsFromSyncTextPaths. Sync status is enabled, and every
 * path counts as supporting on-demand files. Directories always report Online. A file reports
 * Online only when both its Offline and NotContentIndexed attributes are set.
 */
using Rentevia.Core.Annotations;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;
using System.Collections.Generic;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class BoxDriveProviderLoader : BoxProviderLoader
    {
        /// <summary>
        /// Two alternative locations of the same index database, exposed to the base class through
        /// SyncTextPaths.
        /// </summary>
        private readonly string[] _syncTextPaths = { Path.Combine(LocalApplicationDataPath, "Box", "Box", "sync_root", ".sync", "sync_index.db"), Path.Combine(LocalApplicationDataPath, "Box", "Box", "sync_root", ".Box_fpfaaaaoiafhpbieongljnphaglfjfkg", "sync_index.db") };

        public override Identifier Ids => ProviderIds.BoxDrive;

        public override AuthenticatorType StorageType => AuthenticatorType.DropboxOAuth;

        #region Default Values/Functions

        public override bool SyncStatusEnabled => true;

        public override bool GetOnDemandFilesSupported(string path) => true;

        protected override string[] SyncTextPaths => _syncTextPaths;

        public override OnDemandState GetOnDemandStateOfDirectory(string path) => OnDemandState.Online;

        /// <summary>
        /// Both flags are required: Offline|NotContentIndexed gives Online, while Offline alone or
        /// NotContentIndexed alone gives Local.
        /// </summary>
        public override OnDemandState GetOnDemandStateOfFile(string path, FileSystemEntryInfo info) => (info.Attributes & FileAttributes.Offline) == FileAttributes.Offline && (info.Attributes & FileAttributes.NotContentIndexed) == FileAttributes.NotContentIndexed ? OnDemandState.Online : OnDemandState.Local;

        public override byte[] GetVirtualDesktopIniContent() => ".Box_{5144BEEC-2358-4220-9E10-A2BF37F7C577}".GetBytes();

        #endregion

        #region Functions

        public override List<string> GetPaths() => GetPathsFromSyncTextPaths();

        #endregion
    }
}
