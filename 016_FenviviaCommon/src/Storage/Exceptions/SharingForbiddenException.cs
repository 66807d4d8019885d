/*
 * Exception for a forbidden sharing case, thrown either with the default message or a supplied
 * one.
 */
using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    public class SharingForbiddenException : Exception
    {
        public SharingForbiddenException()
        {
        }

        public SharingForbiddenException(string message) : base(message)
        {
        }
    }
}
