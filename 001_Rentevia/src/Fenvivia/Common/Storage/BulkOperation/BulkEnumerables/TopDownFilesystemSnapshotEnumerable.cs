/*
 * Walks the root items and their descendants depth-first with an explicit stack. Each item is
 * reported before its children are read from storage, so a directory always comes before its
 * contents. Children carry the root they were found under, are one level deeper than their parent,
 * and are pushed only within MaxRecursionDepth.
 */
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    /// <summary>
    /// Top-Down Search for files - similar to the File.EnumerateFileSystemEntries method - but operates on
    /// item IDs which could resolve to multiple filesystem paths.
    /// 
    /// Use this if you have rootItemIDs that could resolve to multiple filesystem paths and subsequent code requires domain objects based on item IDs.
    /// </summary>
    public class TopDownFilesystemSnapshotEnumerable : TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>
    {
        /// <summary>
        /// Fixes the item type to StorageEntryInfoWithRootItem.
        /// </summary>
        public TopDownFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds, RecursiveEnumerableContext context,
                IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken) : base(storage, rootItemIds ,context, progress, cancellationToken)
        {
        }
    }

    public class TopDownFilesystemSnapshotEnumerable<T> : AbstractFilesystemSnapshotEnumerable<T> where T : StorageEntryInfoWithRootItem, new()
    {
        public TopDownFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds, RecursiveEnumerableContext context,
                IProgress<BulkOperationProgress<T>> progress, CancellationToken cancellationToken) : base(storage, rootItemIds ,context, progress, cancellationToken)
        {
        }

        protected TopDownFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds) : base(storage, rootItemIds)
        {
        }

        protected override void WalkThroughRootItems(Action<T> reportItem, CancellationToken cancellationToken)
        {
            // Only roots within the depth limit are seeded; the Stack constructor pushes them in
            // order, so the last root is popped first.
            var toProcess = new Stack<T>(this.RootItems.Where(a => a.Depth <= MaxRecursionDepth));
            // Stays correct for a whole subtree, because the LIFO order finishes the subtree of a
            // root before the next root is popped.
            StorageEntryInfoWithRootItem currentRoot = null;

            while (toProcess.Count > 0)
            {
                var item = toProcess.Pop();
                // Pre-order: the item is reported before its children are even listed.
                reportItem(item);
                if (item.IsRootItem)
                {
                    currentRoot = item;
                }
                if (item.IsDirectory)
                {
                    foreach (StorageEntryInfo child in this.Storage.GetChildrenInfo(item.Id))
                    {
                        // Built through the (entry, root) constructor, which T must provide.
                        var childItem = (T)Activator.CreateInstance(typeof(T), new object[] { child, currentRoot });
                        ((StorageEntryInfoWithRootItem)childItem).SetDepth(item.Depth + 1);

                        // Children beyond the limit are neither reported nor descended into.
                        if (childItem.Depth <= MaxRecursionDepth)
                        {
                            toProcess.Push(childItem);
                        }
                    }
                }
            }
        }
    }
}
