/*
 * Base exception whose constructors are all protected, so it is thrown only through a subclass,
 * which may wrap an inner exception.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class FilesystemNotificationException : Exception
    {
        protected FilesystemNotificationException()
        {

        }

        protected FilesystemNotificationException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
