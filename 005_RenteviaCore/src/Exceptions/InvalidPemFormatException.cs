/*
 * Exception whose Message is overridden to return the Error.InvalidPemFormatException resource, so
 * every instance reports the same text.
 */
using System;
using Rentevia.Resources;

namespace Rentevia.Core.Exceptions
{
    public class InvalidPemFormatException : Exception
    {
        public InvalidPemFormatException()
        {
        }

        public override string Message
        {
            get
            {
                return Error.InvalidPemFormatException;
            }
        }
    }
}
