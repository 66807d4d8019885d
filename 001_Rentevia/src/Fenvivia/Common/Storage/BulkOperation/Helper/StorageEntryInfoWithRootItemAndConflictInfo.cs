/*
 * Enumerated storage entry that also records virtual and physical paths and a list of other
 * entries it conflicts with.
 */
using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class StorageEntryInfoWithRootItemAndConflictInfo : StorageEntryInfoWithRootItemAndEnumeratedFlag
    {
        /// <summary>
        /// Uses the virtual file name when one is set; otherwise the inherited fallback to Name
        /// applies.
        /// </summary>
        public override string DisplayName => VirtualFilenameWithExtenison ?? base.DisplayName;
        /// <summary>
        /// Returns the parent id in place of the root-based subject.
        /// </summary>
        public override string Subject => ParentId;
        public List<StorageEntryInfoWithRootItemAndConflictInfo> ConflictedItems => mConflictedItems;
        public StorageEntryInfoWithRootItemAndConflictInfo(StorageEntryInfo storageEntryInfo) : this(storageEntryInfo, null) { }
        public string VirtualFilenameWithExtenison { get; set; }
        public string PhysicalDirPath { get; set; }
        public string VirtualFilePath { get; set; }
        /// <summary>
        /// Created once per instance and exposed only through a getter, so callers can add to and
        /// remove from it but cannot replace it.
        /// </summary>
        readonly List<StorageEntryInfoWithRootItemAndConflictInfo> mConflictedItems = new List<StorageEntryInfoWithRootItemAndConflictInfo>();
        public StorageEntryInfoWithRootItemAndConflictInfo(StorageEntryInfo storageEntryInfo, StorageEntryInfo rootItem) : base(storageEntryInfo, rootItem) { }
        [Obsolete("Do not use! Will Throw NotSupportedException", true)]
        public StorageEntryInfoWithRootItemAndConflictInfo() : this(null) {
            throw new NotSupportedException();
        }
    }
}
