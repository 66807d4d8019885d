/*
 * Adapts the framework's in-memory stream to this library's Stream base type. Every read, write,
 * seek, flush, length and position call goes unchanged to one inner System.IO.MemoryStream created
 * in the constructor, so behaviour and exceptions are those of the framework type. Disposal,
 * whether explicit or from the finalizer, disposes the inner stream before the base.
 */
namespace Fenvivia.Common.IO
{
    public class MemoryStream : Stream
    {
        /// <summary>
        /// Created once per instance and never replaced. It is internal, so code in the same
        /// assembly can reach the framework stream directly.
        /// </summary>
        internal readonly System.IO.MemoryStream stream;

        public MemoryStream()
        {
            this.stream = new System.IO.MemoryStream();
        }

        public MemoryStream(int capacity)
        {
            this.stream = new System.IO.MemoryStream(capacity);
        }

        /// <summary>
        /// The framework stream uses the given array as its storage without copying it, so writes
        /// land in the caller's array and the length cannot grow beyond it.
        /// </summary>
        public MemoryStream(byte[] buffer)
        {
            this.stream = new System.IO.MemoryStream(buffer);
        }

        ~MemoryStream()
        {
            this.Dispose(false);
        }

        public override void Flush()
        {
            this.stream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return this.stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            this.stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            this.stream.Write(buffer, offset, count);
        }

        public override bool CanRead => this.stream.CanRead;

        public override bool CanSeek => this.stream.CanSeek;

        public override bool CanWrite => this.stream.CanWrite;

        public override long Length => this.stream.Length;

        public override long Position
        {
            get => this.stream.Position;
            set => this.stream.Position = value;
        }

        /// <summary>
        /// Copies the whole content from offset zero, whatever Position currently is.
        /// </summary>
        public byte[] ToArray()
        {
            return this.stream.ToArray();
        }

        protected override void Dispose(bool disposing)
        {
            this.stream.Dispose();
            base.Dispose(disposing);
        }
    }
}
