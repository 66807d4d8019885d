/*
 * Enumerates the tree under several root paths, each paired with a provider loader, and stamps
 * every entry with the provider it belongs to. The base class receives only the absolute paths.
 * TransformItem gives a root entry the loader of its matching pair and gives every other entry its
 * root's provider, so a root must be transformed before its descendants. Entries left without a
 * provider are reported to be skipped for enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Rentevia.Desktop.Locations;

namespace Rentevia.Desktop.BulkOperation
{
    public class OnDemandOnlineOnlyTopDownFileSystemEnumerable : TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItemAndProvider>
    {
        private readonly IList<ValueTuple<AbstractProviderLoader, VirtualPath>> _rootItemPathsWithProviders;

        public OnDemandOnlineOnlyTopDownFileSystemEnumerable(LocalStorageOperator storage, IList<ValueTuple<AbstractProviderLoader, VirtualPath>> rootItemPathsWithProviders, RecursiveEnumerableContext context, IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndProvider>> progress, CancellationToken cancellationToken) : base(storage, rootItemPathsWithProviders.Select(y => y.Item2).AbsolutePaths(), context, progress, cancellationToken)
        {
            _rootItemPathsWithProviders = rootItemPathsWithProviders;
        }

        protected override StorageEntryInfoWithRootItemAndProvider TransformItem(StorageEntryInfoWithRootItemAndProvider item)
        {
            // First throws if a root's Id matches no pair's absolute path; if paths repeat, the
            // earliest pair wins.
            item.Provider = item.IsRootItem ? _rootItemPathsWithProviders.First(x => x.Item2.Absolute == item.Id).Item1 : ((StorageEntryInfoWithRootItemAndProvider)item.RootItem).Provider;
            return item;
        }

        protected override bool SkipEnumerationForItem(StorageEntryInfoWithRootItemAndProvider item)
        {
            return item.Provider == null;
        }
    }
}
