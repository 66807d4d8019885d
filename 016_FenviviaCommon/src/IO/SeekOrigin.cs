/*
 * Seek origins numbered implicitly 0 to 2, so default(SeekOrigin) is Begin.
 */
namespace Fenvivia.Common.IO
{
    public enum SeekOrigin
    {
        Begin,
        Current,
        End
    }
}
