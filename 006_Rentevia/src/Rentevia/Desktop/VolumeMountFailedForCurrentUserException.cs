using System;

namespace Rentevia.Desktop
{
    /// <summary>
    /// The media is mounted but the mounting point for the current user could not be added; the
    /// driver's error is kept as the inner exception.
    /// </summary>
    public class VolumeMountFailedForCurrentUserException : VolumeMountFailedException
    {
        public VolumeMountFailedForCurrentUserException(Exception innerException) : base(innerException)
        {
        }
    }
}
