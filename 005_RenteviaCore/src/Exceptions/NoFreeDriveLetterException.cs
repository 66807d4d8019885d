/*
 * Parameterless marker exception that sets no message, so only its type conveys the failure.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class NoFreeDriveLetterException : Exception
    {
        public NoFreeDriveLetterException() { }
    }
}
