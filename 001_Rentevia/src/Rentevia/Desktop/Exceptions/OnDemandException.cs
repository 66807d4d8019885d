using System;

namespace Rentevia.Desktop.Exceptions
{
    /// <summary>
    /// Base of the failures of files a sync client keeps online only and downloads on demand.
    /// </summary>
    public abstract class OnDemandException : Exception
    {
        protected OnDemandException(string message) : base(message)
        {
        }

        protected OnDemandException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
