/*
 * Parameterless marker exception that sets no message, so callers rely on its type alone.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class UserInvalidException : Exception
    {
        public UserInvalidException()
        {

        }
    }
}
