/*
 * Distinguishes folder, file and user items for this storage implementation.
 */
namespace Fenvivia.Common.Storage.Implementation.Box
{
    public enum BoxType
    {
        Folder,
        File,
        User
    }
}
