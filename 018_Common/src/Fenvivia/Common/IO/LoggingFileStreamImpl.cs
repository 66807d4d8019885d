namespace Fenvivia.Common.IO
{
    /// <summary>
    /// A file stream that knows the path it was opened with, so the operations on the stream can
    /// name the file they touch.
    /// </summary>
    public class LoggingFileStreamImpl : FileStreamImpl
    {
        public LoggingFileStreamImpl(string fullPath, System.IO.FileStream innerStream) : base(innerStream)
        {
            FullPath = fullPath;
        }

        /// <summary>
        /// Set anew when the file is moved through its stream.
        /// </summary>
        public string FullPath { get; set; }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
