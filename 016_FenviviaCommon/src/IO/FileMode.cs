/*
 * Open modes numbered 1 to 5; there is no zero member, so default(FileMode) matches no name.
 */
namespace Fenvivia.Common.IO
{
    public enum FileMode
    {
        CreateNew = 1,
        Create = 2,
        Open = 3,
        OpenOrCreate = 4,
        Truncate = 5,
    }
}
