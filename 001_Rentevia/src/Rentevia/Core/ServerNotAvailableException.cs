using Rentevia.Assets.Strings;
using Fenvivia.Common.Logging;
using System.Net.NetworkInformation;

namespace Rentevia.Core
{
    /// <summary>
    /// Exception that indicates the required KeyServer is not available. 
    /// Use <see cref="NetworkInterface.GetIsNetworkAvailable"/> to check if there is any active network interface.
    /// </summary>
    public class ServerNotAvailableException : KeyServerException
    {
        public ServerNotAvailableException() { }

        /// <summary>
        /// Always reports no internet connection, even if the network is up but the server cannot
        /// be reached.
        /// </summary>
        public override string Message
        {
            get { return SecStrings.MSG_YouHaveNoInternetConnectionConnectAndTryAgain; }
        }
    }
}
