/*
 * Builds an HTTP body that gzip-compresses the stored bytes when the native content is created.
 * The gzip Content-Encoding header is set at construction.
 */
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using Fenvivia.Common.Http;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Http.Content
{
	public class GzipContent : AbstractHttpContent
	{
		public GzipContent(byte[] gzipedByteContent)
		{
			this.Headers.Add("Content-Encoding", "gzip");

			this.GzipedByteContent = gzipedByteContent;
		}

		public byte[] GzipedByteContent
		{
			get;
			set;
		}

		public override string ToString()
		{
			return string.Format("Gzip[length={0}]", this.GzipedByteContent.Length);
		}

		protected override HttpContent CreateNativeHttpContent(System.IProgress<long> progress, CancellationToken cancellationToken)
		{
			Stream stream = new MemoryStream();

			// leaveOpen keeps the MemoryStream usable after the GZipStream is disposed, and that
			// disposal must come first to flush the compressed data. The stream is then rewound
			// for reading.
			using (GZipStream gzipStream = new GZipStream(stream, CompressionMode.Compress, true))
			{
				gzipStream.Write(this.GzipedByteContent, 0, this.GzipedByteContent.Length);
			}

			stream.Position = 0;

			if (progress != null)
			{
				stream = new CountingOutputStream(stream, progress, cancellationToken);
			}

			return new StreamContent(stream);
		}
	}
}
