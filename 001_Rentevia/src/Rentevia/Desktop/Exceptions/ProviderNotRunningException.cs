/*
 * Detailed exception for a provider that is not running: the same provider name is formatted into
 * both the title and the start-and-try-again message.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;

namespace Rentevia.Desktop.Exceptions
{
    public class ProviderNotRunningException : SecDetailedException
    {
        public ProviderNotRunningException(string providerName) : base(
            string.Format(SecStrings.LAB_XIsNotRunning, providerName),
            string.Format(SecStrings.MSG_StartXAndTryAgain, providerName))
        {
        }
    }
}
