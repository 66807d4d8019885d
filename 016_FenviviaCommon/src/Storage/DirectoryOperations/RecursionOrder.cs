/*
 * Traversal orders: pre-order visits a parent before its children, and bottom-up visits the
 * children first.
 */
namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public enum RecursionOrder
    {
        PreOrder,
        BottomUp
    }
}
