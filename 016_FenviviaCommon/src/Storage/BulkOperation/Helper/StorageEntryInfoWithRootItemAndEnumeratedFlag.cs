using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    /// <summary>
    /// This subclass adds an extra bool value to make sure that folders are only enumerated once.
    /// </summary>
    public class StorageEntryInfoWithRootItemAndEnumeratedFlag : StorageEntryInfoWithRootItem
    {
        /// <summary>
        /// Starts false and is meant to be set after a folder is enumerated, so the same folder is
        /// not enumerated twice.
        /// </summary>
        public bool HasBeenEnumerated;

        [ Obsolete ( "Do not use! Will Throw NotImplementedException" , true ) ]
        public StorageEntryInfoWithRootItemAndEnumeratedFlag ( )
        {
            throw new NotImplementedException ( );
        }

        public StorageEntryInfoWithRootItemAndEnumeratedFlag ( StorageEntryInfo storageEntryInfo )
                : this ( storageEntryInfo , null )
        {
        }

        public StorageEntryInfoWithRootItemAndEnumeratedFlag ( StorageEntryInfo storageEntryInfo , StorageEntryInfo rootItem )
                : base ( storageEntryInfo , rootItem )
        {
            HasBeenEnumerated = false;
        }
    }
}
