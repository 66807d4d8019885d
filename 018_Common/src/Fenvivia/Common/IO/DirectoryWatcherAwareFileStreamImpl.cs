/*
 * Wraps an opened file stream and registers its FullPath as an expected directory-watcher event
 * before each call that can change the file on disk or its metadata: closing, flushing, resizing
 * and writing. Read calls are not overridden, so they raise no registration here. Each override
 * registers first and then defers to the logging stream base.
 */
using System.IO;

namespace Fenvivia.Common.IO
{
    public class DirectoryWatcherAwareFileStreamImpl : LoggingFileStreamImpl
    {
        public DirectoryWatcherAwareFileStreamImpl(string fullPath, System.IO.FileStream innerStream) : base(fullPath, innerStream)
        {
        }

        public override void Close()
        {
            // Closing can flush buffered data and update the file's timestamps, so it is
            // registered like a write.
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(FullPath);
            base.Close();
        }

        public override void Flush()
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(FullPath);
            base.Flush();
        }

        public override void Flush(bool flushToDisk)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(FullPath);
            base.Flush(flushToDisk);
        }

        public override void SetLength(long value)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(FullPath);
            base.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(FullPath);
            base.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(FullPath);
            base.WriteByte(value);
        }
    }
}
