/*
 * Exception naming the provider that is already downloading the file, built from a formatted
 * message.
 */
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Exceptions;

public class OnDemandAlreadyDownloadingException : OnDemandException
{
    public OnDemandAlreadyDownloadingException(string providerName) : base(string.Format(SecStrings.MSG_ProviderXIsDownloadingThisFileTryAgainLater, providerName))
    {
    }
}
