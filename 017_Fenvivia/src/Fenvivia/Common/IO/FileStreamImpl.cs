/*
 * Wraps another stream and forwards reads, writes, seeking and length to it, while exposing the
 * underlying Windows file handle for native calls. Nested wrappers are unwrapped recursively until
 * a System.IO.FileStream is found. Flush and SetLength go beyond the inner stream by calling
 * FileHelper on that handle.
 */
using System;
using System.IO;

using Alphaleonis.Win32;
using Alphaleonis.Win32.Filesystem;


namespace Fenvivia.Common.IO
{
	public class FileStreamImpl : FileStream
	{
		protected readonly System.IO.Stream InnerStream;

		public FileStreamImpl(System.IO.Stream innerStream)
		{
			InnerStream = innerStream;
		}

		~FileStreamImpl()
		{
			this.Dispose(false);
		}

		public override void Close()
		{
			InnerStream.Close();
		}

		public override void Flush()
		{
			// For a real file stream, the framework flushes data to disk first and
			// FlushFileBuffers then runs on the handle.
			if (InnerStream is System.IO.FileStream)
			{
				((System.IO.FileStream)InnerStream).Flush(true);
				// AFStream.Flush is not public, so we use the FileHandle directly
				FileHelper.FlushFileBuffersUsingFileHandle(this.GetSafeFileHandle());
			}
			else
			{
				InnerStream.Flush();
			}
		}

		public virtual Microsoft.Win32.SafeHandles.SafeFileHandle GetSafeFileHandle()
		{
			if (InnerStream is System.IO.FileStream)
			{
				return ((System.IO.FileStream) InnerStream).SafeFileHandle;
			}
			if (InnerStream is FileStreamImpl)
			{
				return ((FileStreamImpl)InnerStream).GetSafeFileHandle();
			}
			// Any other inner stream type exposes no handle, so handle-based operations on such a
			// wrapper throw.
			throw new NotImplementedException("FileStreamImpl can only be based on System.IO.FileStream");
		}
		
		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			return InnerStream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			// this is needed as an intermediate step before setting infos...
			InnerStream.Seek(value, System.IO.SeekOrigin.Begin);
			// Setting end of file cuts at the current file pointer, which the seek placed at
			// value; for example, SetLength(100) leaves both Length and Position at 100. A failed
			// native call raises the last Win32 error.
			if (!FileHelper.SetEndOfFileUsingFileHandle(this.GetSafeFileHandle()))
			{
				FileHelper.ThrowLastError();
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return InnerStream.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			InnerStream.Write(buffer, offset, count);
		}

		public override bool CanRead
		{
			get { return InnerStream.CanRead; }
		}

		public override bool CanSeek
		{
			get { return InnerStream.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return InnerStream.CanWrite; }
		}

		public override long Length
		{
			get { return InnerStream.Length; }
		}

		public override long Position
		{
			get { return InnerStream.Position; }
			set { InnerStream.Position = value; }
		}

		protected override void Dispose(bool disposing)
		{
			// The inner stream is disposed before the base class, whether the call comes from
			// Dispose or from the finalizer.
			if (InnerStream != null)
			{
				InnerStream.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
