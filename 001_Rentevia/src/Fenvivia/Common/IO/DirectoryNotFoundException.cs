namespace Fenvivia.Common.IO
{
    using System;

    /// <summary>
    /// Derives from this namespace's IOException, not System.IO's, so a System.IO catch block does
    /// not catch it.
    /// </summary>
    public class DirectoryNotFoundException : IOException
    {
        public DirectoryNotFoundException()
        {
            // Every constructor sets the same HResult, so callers can match on the code whichever
            // overload was used.
            this.HResult = -2147024893; // As defined in Win32
        }

        public DirectoryNotFoundException(string message) : base(message)
        {
            this.HResult = -2147024893; // As defined in Win32
        }

        public DirectoryNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
            this.HResult = -2147024893; // As defined in Win32
        }
    }
}
