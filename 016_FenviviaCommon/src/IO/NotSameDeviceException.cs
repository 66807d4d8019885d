/*
 * IOException subtype whose three constructors mirror the base ones and each set the same fixed
 * HResult, so code that inspects HResult sees one value whichever constructor was used.
 */
using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    public class NotSameDeviceException : IOException
    {
        public NotSameDeviceException()
            : base()
        {
            HResult = unchecked((int)0x80070011);
        }

        public NotSameDeviceException(string message)
            : base(message)
        {
            HResult = unchecked((int)0x80070011);
        }

        public NotSameDeviceException(string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = unchecked((int)0x80070011);
        }
    }
}
