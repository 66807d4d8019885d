/*
 * Walks a local storage tree from the given root items in pre-order, reporting each entry as soon
 * as it is popped and before any of its children. An explicit stack replaces recursion, and
 * entries deeper than the inherited MaxRecursionDepth are never pushed, so their subtrees are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    public class TopDownFilesystemSnapshotEnumerable<T> : AbstractFilesystemSnapshotEnumerable<T>
        where T : StorageEntryInfoWithRootItem, new()
    {
        public TopDownFilesystemSnapshotEnumerable([CanBeNull] LocalStorageOperator storage, IList<string> rootItemIds,
            [CanBeNull] RecursiveEnumerableContext context, IProgress<BulkOperationProgress<T>> progress,
            CancellationToken cancellationToken)
            : base(storage, rootItemIds, context, progress, cancellationToken)
        {
        }

        protected TopDownFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds)
            : base(storage, rootItemIds)
        {
        }

        protected override void WalkThroughRootItems(Action<T> reportItem, CancellationToken cancellationToken)
        {
            // The Stack constructor pushes the roots in list order, so the last root item is
            // walked first.
            var directoryStackForEnumeration = new Stack<T>(RootItems.Where(i =>
                i.Depth <= MaxRecursionDepth));

            StorageEntryInfoWithRootItem root = null;

            while (directoryStackForEnumeration.Count > 0)
            {
                var storageEntryWithRootItem = directoryStackForEnumeration.Pop();
                reportItem(storageEntryWithRootItem);

                // The stack drains a root's entire subtree before the next root is popped, so root
                // holds the ancestor for every child created in the meantime.
                if (storageEntryWithRootItem.IsRootItem)
                {
                    root = storageEntryWithRootItem;
                }

                if (storageEntryWithRootItem.IsDirectory)
                {
                    var children = Storage.GetChildrenInfo(storageEntryWithRootItem.Id, cancellationToken);
                    foreach (var child in children)
                    {
                        var newItem = (T) Activator.CreateInstance(typeof(T), new object[] {child, root});
                        newItem.SetDepth(storageEntryWithRootItem.Depth + 1);

                        // With MaxRecursionDepth 1 and a root at depth 0, children at depth 1 are
                        // pushed and reported, but grandchildren at depth 2 are dropped.
                        if (newItem.Depth <= MaxRecursionDepth)
                        {
                            directoryStackForEnumeration.Push(newItem);
                        }
                    }
                }
            }
        }
    }
}
