using System;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// A request came for a handle whose file was closed meanwhile. FileContext is the physical
    /// path of the file, so the request can be served on a file opened again.
    /// </summary>
    public class InvalidHandleException : Exception
    {
        public InvalidHandleException(string fileContext)
        {
            FileContext = fileContext;
            HResult = unchecked((int)0x80070006); // ERROR_INVALID_HANDLE
        }

        public string FileContext { get; }
    }
}
