/*
 * An IOException subtype with the three usual exception constructors, each setting the same fixed
 * HResult. Callers that test HResult therefore see one value whichever constructor was used.
 */
using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    public class NotSameDeviceException : IOException
    {
        public NotSameDeviceException()
        {
            HResult = unchecked((int) 0x80070011);
        }

        public NotSameDeviceException(string message) : base(message)
        {
            this.HResult = unchecked((int) 0x80070011);
        }

        public NotSameDeviceException(string message, Exception innerException) : base(message, innerException)
        {
            this.HResult = unchecked((int) 0x80070011);
        }
    }
}
