/*
 * Exception for an operation refused because an on-demand file is already downloading. Its message
 * is one fixed resource string that does not use providerName.
 */
using Rentevia.Core.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class OnDemandAlreadyDownloadingException : OnDemandException
    {
        public OnDemandAlreadyDownloadingException(string providerName) : base(providerName)
        {
        }

        public override string Message
        {
            get { return SecStrings.MSG_OperationNotPossibleOnDemandFileCurrentlyDownloading; }
        }
    }
}
