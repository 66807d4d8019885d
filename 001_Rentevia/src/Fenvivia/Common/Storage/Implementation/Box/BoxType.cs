/*
 * Distinguishes folder, file and user items in the Box storage code.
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
