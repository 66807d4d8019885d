/*
 * Exception naming a provider, using the same message text as OnDemandAlreadyDownloadingException.
 */
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Exceptions;

public class OnDemandTimeoutException : OnDemandException
{
    public OnDemandTimeoutException(string providerName) : base(string.Format(SecStrings.MSG_ProviderXIsDownloadingThisFileTryAgainLater, providerName))
    {
    }
}
