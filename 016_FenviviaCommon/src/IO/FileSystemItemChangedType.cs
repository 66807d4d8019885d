/*
 * Change kinds numbered implicitly 0 to 5; without [Flags], All is just 5, not a combination of
 * the others.
 */
namespace Fenvivia.Common.IO
{
    public enum FileSystemItemChangedType
    {
        Created,
        Deleted,
        Changed,
        Renamed,
        Attributes,
        All,
    }
}
