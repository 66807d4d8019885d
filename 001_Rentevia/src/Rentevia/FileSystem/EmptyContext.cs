/*
 * A context type with no state of its own, only the base's pointer helpers.
 */
namespace Rentevia.FileSystem
{
    public class EmptyContext : CbfsContext
    {
        public EmptyContext()
        {
        }
    }
}
