/*
 * Signals that the key server cannot be reached; its Message always returns one fixed text from
 * SecStrings asking the user to reconnect.
 */
namespace Rentevia.Core
{
    using Rentevia.Assets.Strings;

    public class ServerNotAvailableException : KeyServerException
    {
        public ServerNotAvailableException()
        {
        }

        public override string Message
        {
            get { return SecStrings.MSG_YouHaveNoInternetConnectionConnectAndTryAgain; ; }
        }
    }
}
