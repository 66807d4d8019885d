/*
 * Exception that takes a caller-supplied message and adds no members of its own.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class InvalidEncryptedFilenameException : Exception
    {
        public InvalidEncryptedFilenameException(string message) : base(message) { }
    }
}
