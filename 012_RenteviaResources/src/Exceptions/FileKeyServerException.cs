/*
 * Defines exceptions for the file key server, kept apart from ApiException;
 * MaxOneUserAllowedException returns fixed resource text.
 */
using System;

namespace Rentevia.Resources.Exceptions
{
    public class FileKeyServerException : Exception
    {

    }

    public class MaxOneUserAllowedException : FileKeyServerException
    {
        public override string Message
        {
            get { return Error.MaxOnUserAllowed; }
        }
    }
}
