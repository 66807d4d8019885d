/*
 * Base for filesystem enumerables that need a storage operator, a recursion context and a depth
 * limit taken from both context depths.
 */
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    public abstract class AbstractFilesystemEnumerable<T> : AbstractBulkEnumerable<T> where T : StorageEntryInfoWithRootItem
    {
        protected readonly RecursiveEnumerableContext Context;
        protected readonly LocalStorageOperator Storage;
        protected readonly int MaxRecursionDepth;

        protected AbstractFilesystemEnumerable(LocalStorageOperator storage,  RecursiveEnumerableContext context)
        {
            Storage = storage ?? new LocalStorageOperator();
            Context = context ?? new RecursiveEnumerableContext();
            // One limit for the walk: for example, directory depth 2 and file depth 5 give 5.
            MaxRecursionDepth = Math.Max(Context.DirectoriesRecursionDepth, Context.FilesRecursionDepth);
        }
    }
}
