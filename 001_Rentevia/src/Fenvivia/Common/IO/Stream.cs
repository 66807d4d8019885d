/*
 * Base stream adding a Seek overload that skips the underlying seek when asked to move from the
 * start to the current position, and otherwise casts origin to System.IO.SeekOrigin and forwards
 * the call.
 */
using System.IO;

namespace Fenvivia.Common.IO
{
    public abstract class Stream : System.IO.Stream
    {
        protected Stream()
        {
        }

        public long Seek(long offset, SeekOrigin origin)
        {
            if (origin == SeekOrigin.Begin && Position == offset)
            {
                return offset;
            }

            return Seek(offset, (System.IO.SeekOrigin) origin);
        }
    }
}
