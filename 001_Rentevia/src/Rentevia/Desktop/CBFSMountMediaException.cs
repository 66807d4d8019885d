/*
 * Wraps an exception raised while mounting media, keeping the wrapped exception's message and
 * cause.
 */
using System;

namespace Rentevia.Desktop
{
    public class CBFSMountMediaException : CBFSVolumeException
    {
        public CBFSMountMediaException(Exception innerException) : base(innerException)
        {
        }
    }
}
