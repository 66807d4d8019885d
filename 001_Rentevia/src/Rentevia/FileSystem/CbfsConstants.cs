using Rentevia.Core;

namespace Rentevia.FileSystem
{
    /// <summary>Values the drive hands to the driver.</summary>
    public static class CbfsConstants
    {
        /// <summary>
        /// The storage of a drive mounted for all users in the mount manager: one shared storage,
        /// known by the product's storage id.
        /// </summary>
        public const string StorageGuidFolderSharedStorage = Defaults.CBFSStorageGuid;
    }
}
