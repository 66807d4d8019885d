/*
 * Exception that carries only a caller-supplied message, for an unverified email case.
 */
using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    public class EmailNotVerifiedException : Exception
    {
        public EmailNotVerifiedException(string message) : base(message)
        {
        }
    }
}
