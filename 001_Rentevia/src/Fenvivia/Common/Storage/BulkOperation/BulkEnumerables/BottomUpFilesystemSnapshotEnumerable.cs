using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    /// <summary>
    /// Bottom-Up Search for files - similar to the File.EnumerateFileSystemEntries method - but operates on
    /// item IDs which could resolve to multiple filesystem paths.
    /// 
    /// Use this if you have rootItemIDs that could resolve to multiple filesystem paths and subsequent code requires domain objects based on item IDs.
    /// </summary>

    public class BottomUpFilesystemSnapshotEnumerable<T> : AbstractFilesystemSnapshotEnumerable<T>
        where T : StorageEntryInfoWithRootItemAndEnumeratedFlag, new()
    {
        public BottomUpFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds, RecursiveEnumerableContext context,
            IProgress<BulkOperationProgress<T>> progress, CancellationToken cancellationToken) : base(storage, rootItemIds, context, progress,
                cancellationToken)
        {
        }

        protected BottomUpFilesystemSnapshotEnumerable(LocalStorageOperator storage, IList<string> rootItemIds) : base(storage, rootItemIds)
        {
        }

        /// <summary>
        /// Depth-first post-order: each directory is reported only after all of its children, so
        /// contents come before the folder holding them.
        /// </summary>
        protected override void WalkThroughRootItems(Action<T> reportItem, CancellationToken cancellationToken)
        {
            var toProcess = new Stack<T>();
            foreach (var item in this.RootItems)
            {
                // Root items are wrapped in a new T so each carries its own enumerated flag.
                var item2 = (T)Activator.CreateInstance(typeof(T), new object[] { item });
                if (item2.Depth <= this.MaxRecursionDepth)
                {
                    toProcess.Push(item2);
                }
            }
            T root = null;
            while (toProcess.Count > 0)
            {
                var item = toProcess.Pop();
                // Children get the last root item popped; roots are popped one after another, so
                // this is the root of the current subtree.
                if (item.IsRootItem)
                {
                    root = item;
                }
                // The first visit of a directory puts it back under its children; the second visit
                // falls through to the report.
                if (item.IsDirectory && !item.HasBeenEnumerated)
                {
                    item.HasBeenEnumerated = true;
                    //Re-push the same item, this time for enumerating it's content
                    if (item.Depth <= this.MaxRecursionDepth)
                    {
                        toProcess.Push(item);
                    }

                    foreach (StorageEntryInfo child in this.Storage.GetChildrenInfo(item.Id))
                    {
                        var childItem = (T)Activator.CreateInstance(typeof(T), new object[] { child, root });
                        ((StorageEntryInfoWithRootItem)childItem).SetDepth(item.Depth + 1);

                        // Entries below the limit are never pushed, so neither they nor their
                        // contents are visited.
                        if (childItem.Depth <= this.MaxRecursionDepth)
                        {
                            //Push newly enumerated children into the stack for further procesing
                            toProcess.Push(childItem);
                        }
                    }
                }
                else
                {
                    //No need to re-visit this item again
                    reportItem(item);
                }
            }
        }
    }
}
