/*
 * Exception for an on-demand download that failed while offline.
 */
using Rentevia.Core.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class OnDemandOfflineException : OnDemandDownloadFailedException
    {
        public OnDemandOfflineException(string providerName, bool isDirectory) : base(providerName, isDirectory)
        {
        }

        public override string Message
        {
            // Unlike the not-running case, no provider name is formatted in; IsDirectory alone
            // picks the folder or file text.
            get { return IsDirectory ? SecStrings.MSG_OperationNotPossibleOnDemandFolderOffline : SecStrings.MSG_OperationNotPossibleOnDemandFileOffline; }
        }
    }
}
