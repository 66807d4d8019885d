/*
 * Walks a local storage tree from the given root items and reports entries in post-order, so each
 * directory reaches the reporter only after all of its descendants. An explicit stack replaces
 * recursion, and the inherited MaxRecursionDepth limits how deep children are pushed. Each child
 * is built as a new T tied to the root item it descends from.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    public class BottomUpFilesystemSnapshotEnumerable<T> : AbstractFilesystemSnapshotEnumerable<T>
        where T : StorageEntryInfoWithRootItemAndEnumeratedFlag, new()
    {
        public BottomUpFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds,
            RecursiveEnumerableContext context, IProgress<BulkOperationProgress<T>> progress,
            CancellationToken cancellationToken)
            : base(storage, rootItemIds, context, progress, cancellationToken)
        {
        }

        protected BottomUpFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds)
            : base(storage, rootItemIds)
        {
        }

        protected override void WalkThroughRootItems(Action<T> reportItem, CancellationToken cancellationToken)
        {
            var directoryStackForEnumeration = new Stack<T>();

            foreach (T id in RootItems)
            {
                // Each root entry is wrapped in a new T, and roots deeper than MaxRecursionDepth
                // are never visited.
                var item = (T) Activator.CreateInstance(typeof(T), new object[] {id});
                if (item.Depth <= MaxRecursionDepth)
                {
                    directoryStackForEnumeration.Push(item);
                }
            }

            T currentRootItem = null;

            while (directoryStackForEnumeration.Count > 0)
            {
                var storageEntryWithRootItem = directoryStackForEnumeration.Pop();
                // The stack drains one root's whole subtree before the next root is popped, so the
                // latest root seen is the ancestor of every child created until then.
                if (storageEntryWithRootItem.IsRootItem)
                {
                    currentRootItem = storageEntryWithRootItem;
                }

                // A directory is popped twice: the first pop marks it enumerated and pushes it
                // back below its children, and the second pop reports it. For directory A with
                // files x and y, the reporting order is y, x, A.
                if (storageEntryWithRootItem.IsDirectory && !storageEntryWithRootItem.HasBeenEnumerated)
                {
                    storageEntryWithRootItem.HasBeenEnumerated = true;

                    if (storageEntryWithRootItem.Depth <= MaxRecursionDepth)
                    {
                        directoryStackForEnumeration.Push(storageEntryWithRootItem);
                    }

                    var children = Storage.GetChildrenInfo(storageEntryWithRootItem.Id, cancellationToken);
                    foreach (var child in children)
                    {
                        var newItem = (T) Activator.CreateInstance(typeof(T), new object[] {child, currentRootItem});
                        newItem.SetDepth(storageEntryWithRootItem.Depth + 1);

                        if (newItem.Depth <= MaxRecursionDepth)
                        {
                            directoryStackForEnumeration.Push(newItem);
                        }
                    }
                }
                else
                {
                    reportItem(storageEntryWithRootItem);
                }
            }
        }
    }
}
