/*
 * Marker exception derived from UnauthorizedAccessException, so handlers that catch that base type
 * also catch this one.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class FileKeyUnauthorizedAccessException : UnauthorizedAccessException
    {
        public FileKeyUnauthorizedAccessException()
        {

        }
    }
}
