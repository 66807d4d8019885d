/*
 * Settings for a directory walk: the recursion order and two inclusion flags.
 */
namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public class DirectoryOperationContext
    {
        public RecursionOrder Order;
        public bool ExcludeDirectories;
        public bool IncludeRoot;
    }
}
