using System.Collections.Generic;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Keeps the file cache right for the program's own writes, which the directory watcher leaves
    /// out as expected events: the cached entry of the file is dropped when the stream changes its
    /// length, flushes or closes after writing.
    /// </summary>
    public class CacheAwareFileStreamImpl : DirectoryWatcherAwareFileStreamImpl
    {
        internal static readonly object CachedWriteStreamsLock = new object();

        /// <summary>
        /// Number of open write streams per full path; CacheAwareFileImpl moves the entry along
        /// when a stream's file is moved.
        /// </summary>
        internal static readonly Dictionary<string, long> CachedWriteStreams = new Dictionary<string, long>();

        private bool _written;
        private bool _closed;

        public CacheAwareFileStreamImpl(string fullPath, System.IO.FileStream innerStream) : base(fullPath, innerStream)
        {
            if (CanWrite)
            {
                lock (CachedWriteStreamsLock)
                {
                    CachedWriteStreams.TryGetValue(fullPath, out var count);
                    CachedWriteStreams[fullPath] = count + 1;
                }
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            base.Write(buffer, offset, count);
            _written = true;
        }

        public override void WriteByte(byte value)
        {
            base.WriteByte(value);
            _written = true;
        }

        public override void SetLength(long value)
        {
            base.SetLength(value);
            FileCache.Invalidate(FileCacheItemInvalidatedReason.FileLengthChanged, FullPath, false);
        }

        public override void Flush()
        {
            base.Flush();
            if (_written)
            {
                FileCache.Invalidate(FileCacheItemInvalidatedReason.FileFlushed, FullPath, false);
            }
        }

        public override void Close()
        {
            Close(false);
        }

        /// <summary>
        /// With deleted, the file was deleted through this stream and its entry is gone already.
        /// </summary>
        public void Close(bool deleted)
        {
            if (!_closed)
            {
                _closed = true;
                if (CanWrite)
                {
                    lock (CachedWriteStreamsLock)
                    {
                        if (CachedWriteStreams.TryGetValue(FullPath, out var count))
                        {
                            if (count > 1)
                            {
                                CachedWriteStreams[FullPath] = count - 1;
                            }
                            else
                            {
                                CachedWriteStreams.Remove(FullPath);
                            }
                        }
                    }
                }

                if (_written && !deleted)
                {
                    FileCache.Invalidate(FileCacheItemInvalidatedReason.FileContentChanged, FullPath, false);
                }
            }

            base.Close();
        }
    }
}
