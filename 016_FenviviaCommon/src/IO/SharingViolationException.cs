/*
 * IOException subtype with the usual three constructors; each assigns one fixed HResult after the
 * base constructor runs, so the code is identical whatever message or inner exception is given.
 */
using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    public class SharingViolationException : IOException
    {
        public SharingViolationException()
            : base()
        {
            HResult = unchecked((int)0x80070020);
        }

        public SharingViolationException(string message)
            : base(message)
        {
            HResult = unchecked((int)0x80070020);
        }

        public SharingViolationException(string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = unchecked((int)0x80070020);
        }
    }
}
