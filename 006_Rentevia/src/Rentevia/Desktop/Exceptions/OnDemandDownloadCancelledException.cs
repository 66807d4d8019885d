/*
 * Exception for a cancelled on-demand download. It derives from the failed-download base, so any
 * handler catching that base also catches it.
 */
using Rentevia.Core.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class OnDemandDownloadCancelledException:OnDemandDownloadFailedException
    {
        public OnDemandDownloadCancelledException(string providerName, bool isDirectory) : base(providerName, isDirectory)
        {
        }

        /// <summary>
        /// Ignores IsDirectory, so files and folders get the same text.
        /// </summary>
        public override string Message
        {
            get { return SecStrings.MSG_OperationNotPossibleOnDemandFileDownloadCancelled; }
        }
    }
}
