namespace Fenvivia.Common.IO
{
    /// <summary>
    /// A stream opened by IFile.Open. The platform layer subclasses it around the stream of the
    /// operating system.
    /// </summary>
    public abstract class FileStream : Stream
    {
        protected FileStream()
        {
        }

        /// <summary>
        /// With flushToDisk the data is also written through the operating system's buffers.
        /// </summary>
        public virtual void Flush(bool flushToDisk)
        {
            Flush();
        }
    }
}
