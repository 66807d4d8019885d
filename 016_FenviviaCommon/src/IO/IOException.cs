using System;

namespace Fenvivia.Common
{
    /// <summary>
    /// Base of the program's own file system exceptions; IExceptionConverter turns the exceptions
    /// of the platform layer into these. HResult carries the native error.
    /// </summary>
    public class IOException : System.IO.IOException
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }

        public IOException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public IOException(string message, Exception innerException, int hresult) : base(message, innerException)
        {
            HResult = hresult;
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException()
        {
            HResult = unchecked((int) 0x80070002); // ERROR_FILE_NOT_FOUND
        }

        public FileNotFoundException(string message) : base(message)
        {
            HResult = unchecked((int) 0x80070002);
        }

        public FileNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
            HResult = unchecked((int) 0x80070002);
        }
    }
}
