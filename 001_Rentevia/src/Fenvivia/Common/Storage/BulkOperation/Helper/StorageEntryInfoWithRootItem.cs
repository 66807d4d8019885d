/*
 * Wraps a storage entry with a link to the root item of its enumeration, a depth, and display
 * texts that subclasses can override.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class StorageEntryInfoWithRootItem : StorageEntryInfo, IProgressInfo
    {
        /// <summary>
        /// Falls back to the root's DisplayName, and gives null when there is no root and no value
        /// was set.
        /// </summary>
        public virtual string Subject { get => mSubject ?? RootItem?.DisplayName; set => mSubject = value; }
        public virtual string DisplayName { get => mDisplayName ?? Name; set => mDisplayName = value; }

        public StorageEntryInfoWithRootItem(StorageEntryInfo storageEntryInfo) : this(storageEntryInfo, null)
        {
        }
        public StorageEntryInfoWithRootItem(StorageEntryInfo storageEntryInfo, StorageEntryInfo rootItem) : base(
            storageEntryInfo.ParentId,
            storageEntryInfo.Id,
            storageEntryInfo.Name,
            storageEntryInfo.FileSize,
            storageEntryInfo.Created,
            storageEntryInfo.LastAccessed,
            storageEntryInfo.LastModified,
            storageEntryInfo.IsDirectory,
            storageEntryInfo.Attributes)
        {

            // The entry's fields were copied into the base above. A root that is not already this
            // type gets wrapped, and that wrapper has no root of its own, so it reports
            // IsRootItem.
            if (rootItem != null)
            {
                RootItem = rootItem as StorageEntryInfoWithRootItem ?? new StorageEntryInfoWithRootItem(rootItem);
            }

        }

        /// <summary>
        /// Marking the constructor obsolete with error true makes any direct call a compile error;
        /// the throw covers calls made at run time.
        /// </summary>
        [Obsolete("Do not use! Will Throw NotSupportedException", true)]
        public StorageEntryInfoWithRootItem() 
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Zero until SetDepth is called from inside the assembly.
        /// </summary>
        public int Depth => mDepth;

        internal void SetDepth(int depth)
        {
            mDepth = depth;
        }
        /// <summary>
        /// True when no root was given at construction.
        /// </summary>
        public bool IsRootItem => RootItem == null;
        public StorageEntryInfoWithRootItem RootItem;
        private string mDisplayName;
        private string mSubject;
        private int mDepth;
    }
}
