/*
 * Exception for a timed-out on-demand operation. It derives directly from OnDemandException rather
 * than the failed-download base, so it has no directory flag and is not caught as a download
 * failure.
 */
using Rentevia.Core.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class OnDemandTimeoutException : OnDemandException
    {
        public OnDemandTimeoutException(string providerName) : base(providerName)
        {
        }

        public override string Message
        {
            get { return SecStrings.MSG_OperationCancelledOnDemandFileCurrentlyDownloading; }
        }
    }
}
