/*
 * Context wrapping one FileStream for a named stream, with a counter starting at zero.
 */
using Rentevia.Core.IO;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
    public class NamedStreamContext : CbfsContext
    {
        public readonly FileStream Stream;
        public int Counter = 0;

        public NamedStreamContext(FileStream stream)
        {
            Stream = stream;
        }
    }
}
