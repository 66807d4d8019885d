/*
 * Filters enumerated storage items by whether they are the root and by how deep they sit, with
 * separate depth limits for directories and files.
 */
using System;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class RecursiveEnumerableContext : ICopyable
    {
        public static class DepthLevel
        {
            public const int None = -1;
            public const int RootOnly = 0;
            public const int TopLevel = 1;
            public const int Maximum = Int32.MaxValue;
        }

        public RecursiveEnumerableContext()
        {
            ExcludeRoot = false;
            // Both limits default to Int32.MaxValue, so no item is excluded by depth.
            DirectoriesRecursionDepth = int.MaxValue;
            FilesRecursionDepth = int.MaxValue;
        }
        public bool ExcludeRoot { get; set; }
        public int DirectoriesRecursionDepth { get; set; }
        public int FilesRecursionDepth { get; set; }
        public bool IsItemApplicable(StorageEntryInfoWithRootItem item)
        {
            if (item.IsRootItem && ExcludeRoot)
            {
                return false;
            }
            // An item passes when its depth is at most the limit: with FilesRecursionDepth at
            // TopLevel (1), a file at depth 1 passes and one at depth 2 does not; None (-1)
            // excludes every item of that kind whose depth is 0 or more.
            if (item.IsDirectory && DirectoriesRecursionDepth < item.Depth)
            {
                return false;
            }
            if (!item.IsDirectory && FilesRecursionDepth < item.Depth)
            {
                return false;
            }
            return true;
        }
        public T DeepCopy<T>() where T : class
        {
            return (T)MemberwiseClone();
        }
    }
}
