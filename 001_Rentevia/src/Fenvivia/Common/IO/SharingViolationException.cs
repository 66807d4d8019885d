/*
 * An IOException subtype whose constructors all set the same HResult, so code that tests HResult
 * sees one value whichever constructor built the exception.
 */
using Fenvivia.Common.Helpers;
using System;

namespace Fenvivia.Common.IO
{
    public class SharingViolationException : IOException
    {
        public SharingViolationException()
        {
            HResult = unchecked((int) 0x80070020);
        }

        public SharingViolationException(string message) : base(message)
        {
            HResult = unchecked((int) 0x80070020);
        }

        public SharingViolationException(string message, Exception innerException) : base(message, innerException)
        {
            HResult = unchecked((int) 0x80070020);
        }
    }
}
