/*
 * Wraps an exception raised while creating storage, keeping the wrapped exception's message and
 * cause.
 */
using System;

namespace Rentevia.Desktop
{
    public class CBFSCreateStorageException : CBFSVolumeException
    {
        public CBFSCreateStorageException(Exception innerException) : base(innerException)
        {
        }
    }
}
