/*
 * Exception that carries only a caller-supplied message, for a not-authorized case.
 */
using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    public class NotAuthorizedException : Exception
    {
        public NotAuthorizedException(string message) : base(message)
        {
        }
    }
}
