/*
 * Storage entry with a root link plus a public flag that records whether it has been enumerated.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class StorageEntryInfoWithRootItemAndEnumeratedFlag : StorageEntryInfoWithRootItem
    {
        public bool HasBeenEnumerated;

        [Obsolete("Do not use! Will Throw NotSupportedException", true)]
        public StorageEntryInfoWithRootItemAndEnumeratedFlag()
        {
            throw new NotSupportedException();
        }

        public StorageEntryInfoWithRootItemAndEnumeratedFlag(StorageEntryInfo storageEntryInfo) : this(storageEntryInfo, null)
        {
        }

        public StorageEntryInfoWithRootItemAndEnumeratedFlag(StorageEntryInfo storageEntryInfo, StorageEntryInfo rootItem) : base(storageEntryInfo, rootItem)
        {
            // The flag starts false for every constructed entry; it is a plain public field that
            // any holder can set.
            HasBeenEnumerated = false;
        }
    }
}
