/*
 * Sends a byte array gzip-compressed. The Content-Encoding: gzip header is stored at construction
 * and applied when the content is built.
 */
using System;
using System.Net.Http;
using System.Threading;
using Fenvivia.Common.IO;
using Stream = Fenvivia.Common.IO.Stream;

namespace Fenvivia.Common.Http.Content
{
    public class GzipContent : AbstractHttpContent
    {
        private byte[] gzipedByteContent;

        public GzipContent(byte[] gzipedByteContent)
        {
            this.Headers.Add("Content-Encoding", "gzip");
            this.GzipedByteContent = gzipedByteContent;
        }

        public byte[] GzipedByteContent
        {
            get { return this.gzipedByteContent; }
            set { this.gzipedByteContent = value; }
        }

        public override string ToString()
        {
            return String.Format("Gziped bytearray with Length: {0}", GzipedByteContent.Length);
        }
        
        protected override HttpContent CreateNativeHttpContent(System.IProgress<long> progress, CancellationToken cancellationToken)
        {
            // Compression runs on every build. The true argument keeps the memory stream open when
            // the GZipStream is disposed. That disposal writes the final gzip data, so the stream
            // is complete only after the using block.
            Stream stream = new MemoryStream();
            using (var gzip = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true))
            {
                gzip.Write(GzipedByteContent, 0, GzipedByteContent.Length);
            }
            // Rewinds so the body is sent from the first compressed byte rather than from the end
            // of the stream.
            stream.Position = 0;

            if(progress != null) {
                stream = new CountingOutputStream(stream, progress, cancellationToken);
            }

            return new System.Net.Http.StreamContent(stream);
        }
    }
}
