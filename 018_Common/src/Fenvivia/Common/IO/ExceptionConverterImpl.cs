/*
 * Translates exceptions from System.IO and the Alphaleonis filesystem library into the program's
 * own exception types, keeping the original as the inner exception. A null result means "no
 * conversion". That is returned for exceptions that are already the program's IOException and for
 * anything unrelated to IO. The branches run in order. FileNotFoundException and
 * DirectoryNotFoundException derive from System.IO.IOException, and the HResult checks pick out
 * specific IO errors, so all of these must be tested before the generic System.IO.IOException
 * branch or they would collapse into it.
 */
using System;
using System.IO;
using Alphaleonis.Win32.Filesystem;
using Rentevia.Core.Annotations;
using AlreadyExistsException = Fenvivia.Common.IO.AlreadyExistsException;
using FileNotFoundException = Fenvivia.Common.FileNotFoundException;
using IOException = Fenvivia.Common.IOException;
using NotSameDeviceException = Fenvivia.Common.IO.NotSameDeviceException;
using SharingViolationException = Fenvivia.Common.IO.SharingViolationException;

namespace Fenvivia.Common.IO
{
    public class ExceptionConverterImpl : IExceptionConverter
    {
        public ExceptionConverterImpl()
        {
        }

        [CanBeNull]
        public System.Exception ConvertException(System.Exception e)
        {
            // IOException here is the alias for Fenvivia.Common.IOException, so an exception that
            // was already converted passes through unchanged.
            if (e is IOException)
            {
                return null;
            }
            else if (e is Alphaleonis.Win32.Filesystem.AlreadyExistsException)
            {
                return new AlreadyExistsException(e.Message, e);
            }
            else if (e is System.IO.FileNotFoundException)
            {
                return new Common.FileNotFoundException(e.Message, e);
            }
            else if (e is System.IO.DirectoryNotFoundException)
            {
                return new DirectoryNotFoundException(e.Message, e);
            }
            else if (e is System.IO.IOException && e.HResult == unchecked((int) 0x80070020)) // ERROR_SHARING_VIOLATION
            {
                return new SharingViolationException(e.Message, e);
            }
            else if (e is System.IO.IOException && e.HResult == unchecked((int) 0x80070011)) // ERROR_NOT_SAME_DEVICE
            {
                return new NotSameDeviceException(e.Message, e);
            }
            else if (e is System.IO.IOException)
            {
                // Any other System.IO.IOException keeps its message and its HResult, so callers
                // can still tell the underlying error apart.
                return new IOException(e.Message, e, e.HResult);
            }
            else
            {
                return null;
            }
        }
    }
}
