using Rentevia.Desktop.Locations;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    /// <summary>
    /// Extends the <see cref="StorageEntryInfoWithRootItem"/> by adding a reference to the provider the item is located on
    /// This can then be used to work directly with the provider, instead of with the storage
    /// </summary>
    public class StorageEntryInfoWithRootItemAndProvider : StorageEntryInfoWithRootItem
    {
        private AbstractProviderLoader provider;

        /// <summary>
        /// Passes a null root item; the Provider starts unset in both constructors and must be
        /// assigned separately before use.
        /// </summary>
        public StorageEntryInfoWithRootItemAndProvider(StorageEntryInfo storageEntryInfo) : this(storageEntryInfo, null)
        {
        }

        public StorageEntryInfoWithRootItemAndProvider(StorageEntryInfo storageEntryInfo, StorageEntryInfo rootItem) : base(storageEntryInfo, rootItem)
        {
        }

        /// <summary>
        /// For the snapshot enumerables, which create their items before filling them.
        /// </summary>
        public StorageEntryInfoWithRootItemAndProvider() : this(null)
        {
        }

        /// <summary>
        /// Settable after construction, so callers that read it must handle null when no provider
        /// was assigned.
        /// </summary>
        public AbstractProviderLoader Provider { get => provider; set => provider = value; }
    }
}
