/*
 * Sends an in-memory byte array as the request body, named with the default data content name.
 */
using System;
using System.Net.Http;
using System.Threading;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Http.Content
{
    public class ByteArrayContent : AbstractHttpContent
    {
        private byte[] byteContent;

        public ByteArrayContent(byte[] content)
        {
            this.Name = HttpConstants.DefaultDatacontentName;
            this.ByteContent = content;
        }

        public byte[] ByteContent
        {
            get { return this.byteContent; }
            set { this.byteContent = value; }
        }

        public override string ToString()
        {
            return String.Format("Bytearray with Length: {0}", ByteContent.Length);
        }

        /// <summary>
        /// Without a progress reporter, the bytes go straight to the framework ByteArrayContent.
        /// With one, they are read through a CountingOutputStream over a memory stream, which also
        /// receives the progress reporter and the cancellation token.
        /// </summary>
        protected override HttpContent CreateNativeHttpContent(System.IProgress<long> progress, CancellationToken cancellationToken)
        {
            HttpContent content;

            if (progress == null)
            {
                content = new System.Net.Http.ByteArrayContent(ByteContent);
            }
            else
            {
                content = new StreamContent(new Common.IO.CountingOutputStream(new MemoryStream(ByteContent), progress, cancellationToken));
            }

            return content;
        }
    }
}
