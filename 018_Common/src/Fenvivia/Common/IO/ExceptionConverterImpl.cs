using System;
using System.IO;
using Alphaleonis.Win32.Filesystem;
using Rentevia.Core.Annotations;
using AlreadyExistsException = Fenvivia.Common.AlreadyExistsException;
using FileNotFoundException = Fenvivia.Common.FileNotFoundException;
using IOException = Fenvivia.Common.IOException;
using NotSameDeviceException = Fenvivia.Common.NotSameDeviceException;
using SharingViolationException = Fenvivia.Common.SharingViolationException;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Maps library and framework file-system exceptions to the app's own types; null means the
    /// caller gets no replacement.
    /// </summary>
    public class ExceptionConverterImpl : IExceptionConverter
    {
        public ExceptionConverterImpl()
        {
        }

        [CanBeNull]
        public System.Exception ConvertException(System.Exception e)
        {
            // This IOException is the app's own type by the using alias, so exceptions already
            // converted return null and are not wrapped again.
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
                return new Common.DirectoryNotFoundException(e.Message, e);
            }
            else if (e is Alphaleonis.Win32.Filesystem.SharingViolationException)
            {
                return new SharingViolationException(e.Message, e);
            }
            else if (e is Alphaleonis.Win32.Filesystem.NotSameDeviceException)
            {
                return new NotSameDeviceException(e.Message, e);
            }
            else if (e is System.IO.IOException)
            {
                // HResult is carried over so callers can still tell the underlying Win32 error.
                return new IOException(e.Message, e, e.HResult);
            }
            else
            {
                return null;
            }
        }
    }
}
