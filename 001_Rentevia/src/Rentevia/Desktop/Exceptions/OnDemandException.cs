using System;
using Rentevia.Assets.Strings;
using Rentevia.Core.Exceptions;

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

        /// <summary>The failure as the drive reports it to the user: a download error with this message.</summary>
        public FileOperationsException ConvertToFileOperationsException()
        {
            return new OnDemandFileOperationsException(SecStrings.LAB_DownloadError, Message, FileOperationsException.Severities.Error);
        }
    }
}
