/*
 * An exception derived from FileNotFoundException that sets the same HResult in each of its three
 * constructors. Handlers for file-not-found catch it too and can tell it apart by that HResult.
 */
using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    public class AlreadyExistsException : FileNotFoundException
    {
        public AlreadyExistsException() : base()
        {
            this.HResult = unchecked((int)0x800700B7); // ERROR_ALREADY_EXISTS
        }

        public AlreadyExistsException(string message) : base(message)
        {
            this.HResult = unchecked((int)0x800700B7); // ERROR_ALREADY_EXISTS
        }

        public AlreadyExistsException(string message, Exception innerException) : base(message, innerException)
        {
            this.HResult = unchecked((int)0x800700B7);
        }
    }
}
