/*
 * Exception that carries a caller-supplied message when access is refused.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(string message)
            : base(message)
        {

        }
    }
}
