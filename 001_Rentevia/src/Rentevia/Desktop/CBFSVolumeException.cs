/*
 * Abstract base that takes its message from the wrapped exception.
 */
using System;

namespace Rentevia.Desktop
{
    public abstract class CBFSVolumeException : Exception
    {
        /// <summary>
        /// Reads innerException.Message, so a null innerException throws NullReferenceException
        /// here.
        /// </summary>
        protected CBFSVolumeException(Exception innerException) : base(innerException.Message, innerException)
        {
        }
    }
}
