/*
 * Exception with only a parameterless constructor, so it carries the default message.
 */
using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    public class SharedLinkAlreadyExistsException : Exception
    {
        public SharedLinkAlreadyExistsException()
        {
        }
    }
}
