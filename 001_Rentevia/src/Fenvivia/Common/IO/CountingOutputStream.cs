using System;
using System.IO;
using System.Threading;

namespace Fenvivia.Common.IO
{
    /// <summary>
    ///   An <instance>System.IO.OutputStream</instance> wrapper that notifies an <instance>IProgress&lt;long&gt;</instance> of progress made during a stream copying operation.
    /// </summary>
    public class CountingOutputStream : Stream
    {
        /// <summary>
        ///   The stream to which data is written.
        /// </summary>
        internal readonly Stream _innerStream;
        /// <summary>
        ///   The progress to report to.
        /// </summary>
        private readonly IProgress<long> _progress;
        /// <summary>
        ///   The amount of bytes transferred so far.
        /// </summary>
        private long _transferred;

        /// <summary>
        /// Checked after each read, not before, so a read in progress is not interrupted.
        /// </summary>
        private CancellationToken _cancellationToken;

        /// <summary>
        ///   Initializes a new instance of the <class>CountingOutputStream</class> class.
        /// </summary>
        /// <param name="innerStream">      The stream to which all stream operations are forwarded to. </param>
        /// <param name="progress">         The progress to report to. </param>
        /// <param name="cancellationToken"></param>
        public CountingOutputStream(Stream innerStream, IProgress<long> progress, CancellationToken cancellationToken)
        {
            _progress = progress;
            _innerStream = innerStream;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// The finalizer does not dispose the inner stream, so an abandoned wrapper leaves the
        /// stream it wraps open.
        /// </summary>
        ~CountingOutputStream()
        {
            this.Dispose(false);
        }

        /// <summary>
        ///   Gets a value indicating whether the current stream supports reading.
        /// </summary>
        /// <value> <c> true </c> if this instance can read; otherwise, <c> false </c> . </value>
        public override bool CanRead { get { return _innerStream.CanRead; } }
        /// <summary>
        ///   Gets a value indicating whether this instance can seek.
        /// </summary>
        /// <value> <c> true </c> if this instance can seek; otherwise, <c> false </c> . </value>
        public override bool CanSeek { get { return _innerStream.CanSeek; } }

        /// <summary>
        ///   Gets a value indicating whether the current stream supports writing.
        /// </summary>
        /// <value> <c> true </c> if this instance can write; otherwise, <c> false </c> . </value>
        public override bool CanWrite { get { return _innerStream.CanWrite; } }

        /// <summary>
        ///   Gets the length in bytes of the stream.
        /// </summary>
        /// <value> A long value representing the length of the stream in bytes. </value>
        /// <exception cref="T:System.NotSupportedException">    A class derived from Stream does not support seeking.</exception>
        /// <exception cref="T:System.ObjectDisposedException">  Methods were called after the stream was closed.</exception>
        public override long Length { get { return _innerStream.Length; } }

        /// <summary>
        ///   Gets or sets the position within the current stream.
        /// </summary>
        /// <value> The position. </value>
        /// <exception cref="T:System.IO.IOException">           An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">    The stream does not support seeking.</exception>
        /// <exception cref="T:System.ObjectDisposedException">  Methods were called after the stream was closed.</exception>
        public override long Position
        {
            get { return _innerStream.Position; }
            set { _innerStream.Position = value; }
        }

        /// <summary>
        ///   When overridden in a derived class, clears all buffers for this stream and causes any buffered data to be written to the
        ///   underlying device.
        /// </summary>
        /// <exception cref="T:System.IO.IOException">          An I/O error occurs.</exception>
        /// <exception cref="T:System.ObjectDisposedException"> Methods were called after the stream was closed.</exception>
        public override void Flush()
        {
            _innerStream.Flush();
        }

        /// <summary>
        ///   When overridden in a derived class, reads a sequence of bytes from the current stream and advances the position within the
        ///   stream by the number of bytes read.
        /// </summary>
        /// <param name="array">    An array of bytes. When this method returns, the buffer contains the specified byte array with
        ///                         the values between offset and (offset+count-1) replaced by the bytes read from the current
        ///                         source. </param>
        /// <param name="offset">   The zero-based byte offset in buffer at which to begin storing the data read from the current
        ///                         stream. </param>
        /// <param name="count">    The maximum number of bytes to be read from the current stream. </param>
        /// <returns>
        ///   The total number of bytes read into the buffer. This can be less than the number of bytes requested if that number of
        ///   bytes are not currently available, or zero if the end of the stream is reached.
        /// </returns>
        /// <exception cref="T:System.ArgumentException">                                    The sum of offset and count is larger than the buffer length.</exception>
        /// <exception cref="T:System.ArgumentNullException">                                <paramref name="array" /> is null.</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">                          <paramref name="offset" /> or <paramref name="count" /> is negative.</exception>
        /// <exception cref="T:System.IO.IOException">                                       An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">                                The stream does not support reading.</exception>
        /// <exception cref="T:System.ObjectDisposedException">                              Methods were called after the stream was closed.</exception>
        public override int Read(byte[] array, int offset, int count)
        {
            var result = _innerStream.Read(array, offset, count);
            _transferred += result;
            // Progress must be non-null here; unlike the download helper there is no null check.
            _progress.Report(_transferred);
            // The bytes just read are counted and reported before cancellation is thrown, so the
            // last report includes them.
            if (_cancellationToken.IsCancellationRequested)
            {
                _cancellationToken.ThrowIfCancellationRequested();
            }
            return result;
        }

        /// <summary>
        ///   When overridden in a derived class, sets the position within the current stream.
        /// </summary>
        /// <param name="offset">   A byte offset relative to the origin parameter. </param>
        /// <param name="origin">   A value of type <see cref="T:System.IO.SeekOrigin" /> indicating the reference point used to obtain
        ///                         the new position. </param>
        /// <returns>   The new position within the current stream. </returns>
        /// <exception cref="T:System.IO.IOException">           An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">    The stream does not support seeking, such as if the stream is
        ///                                                         constructed from a pipe or console output.</exception>
        /// <exception cref="T:System.ObjectDisposedException">  Methods were called after the stream was closed.</exception>
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            // Seeking does not change the transferred count, so progress reflects bytes read, not
            // the position.
            return ((System.IO.Stream)_innerStream).Seek(offset, origin);
        }

        /// <summary>
        ///   When overridden in a derived class, sets the length of the current stream.
        /// </summary>
        /// <param name="value"> The desired length of the current stream in bytes. </param>
        /// <exception cref="T:System.IO.IOException">              An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">       The stream does not support both writing and seeking, such as if the
        ///                                                         stream is constructed from a pipe or console output.</exception>
        /// <exception cref="T:System.ObjectDisposedException">     Methods were called after the stream was closed.</exception>
        public override void SetLength(long value)
        {
            _innerStream.SetLength(value);
        }

        /// <summary>
        ///   When overridden in a derived class, writes a sequence of bytes to the current stream.
        /// </summary>
        /// <param name="buffer">   An array of bytes. This method copies count bytes from buffer to the current stream. </param>
        /// <param name="offset">   The zero-based byte offset in buffer at which to begin copying bytes to the current stream. </param>
        /// <param name="count">    The number of bytes to be written to the current stream. </param>
        /// <exception cref="T:System.ArgumentException">                                    The sum of offset and count is larger than the buffer length.</exception>
        /// <exception cref="T:System.ArgumentNullException">                                <paramref name="buffer" /> is null.</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">                          <paramref name="offset" /> or <paramref name="count" /> is negative.</exception>
        /// <exception cref="T:System.IO.IOException">                                       An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">                                The stream does not support writing.</exception>
        /// <exception cref="T:System.ObjectDisposedException">                              Methods were called after the stream was closed.</exception>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes are forwarded without counting; only reads report progress despite the class
            // name.
            _innerStream.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            // The inner stream is disposed only on an explicit dispose, and is not guarded
            // against a second call.
            if (disposing)
            {
                _innerStream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
