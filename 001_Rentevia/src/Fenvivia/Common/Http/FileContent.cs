/*
 * Sends a file from disk as the request body, named with the default data content name; ToString
 * returns the path.
 */
using System;
using System.Net.Http;
using System.Threading;

namespace Fenvivia.Common.Http
{
    public class FileContent : AbstractHttpContent
    {
        private string filePath;

        public FileContent(string filePath)
        {
            this.Name = HttpConstants.DefaultDatacontentName;
            this.FilePath = filePath;
        }

        public string FilePath
        {
            get { return this.filePath; }
            set { this.filePath = value; }
        }

        public override string ToString()
        {
            return this.FilePath;
        }

        protected override HttpContent CreateNativeHttpContent(System.IProgress<long> progress, CancellationToken cancellationToken)
        {
            // The file is opened only when the content is built, with read sharing. The stream is
            // handed to StreamContent, which disposes it together with the content. With a
            // progress reporter, reads go through a CountingOutputStream.
            Common.IO.Stream input = Common.IO.File.Open(this.FilePath, Common.IO.FileMode.Open, Common.IO.FileSystemRights.ReadWrite, Common.IO.FileShare.Read, Common.IO.FileFlags.None, Common.IO.FileAttributes.None);
            if (progress != null) {
                input = new Common.IO.CountingOutputStream(input, progress, cancellationToken);
            }

            return new System.Net.Http.StreamContent(input);
        }
    }
}
