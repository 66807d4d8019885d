using System.IO;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Hides System.IO.Stream.Seek, so the shortcut only applies when the variable's static type is
    /// this class.
    /// </summary>
    public abstract class Stream : System.IO.Stream
    {
        protected Stream()
        {

        }

        /// <summary>
        /// Sets the position within the current stream.
        /// </summary>
        /// <returns>
        /// The new position within the current stream.
        /// </returns>
        /// <param name="offset">A byte offset relative to the <paramref name="origin"/> parameter.</param><param name="origin">A value of type <see cref="T:System.IO.SeekOrigin"/> indicating the reference point used to obtain the new position.</param><exception cref="T:System.IO.IOException">An I/O error occurs.</exception><exception cref="T:System.NotSupportedException">The stream does not support seeking, such as if the stream is constructed from a pipe or console output.</exception><exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed.</exception>
        public new long Seek(long offset, SeekOrigin origin)
        {
            // An absolute seek to the current position returns at once and does not reach the
            // underlying Seek.
            if (origin == SeekOrigin.Begin && Position == offset)
            {
                return offset;
            }

            // The cast makes this call the virtual base Seek; calling Seek on this directly would
            // recurse into this method.
            return ((System.IO.Stream)this).Seek(offset, origin);
        }    
    }
}
