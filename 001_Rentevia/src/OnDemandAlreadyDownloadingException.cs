/*
 * Its message formats the provider name into a localized string saying the provider is already
 * downloading the file.
 */
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Exceptions;

public class OnDemandAlreadyDownloadingException : OnDemandException
{
    public OnDemandAlreadyDownloadingException(string providerName)
        : base(string.Format(SecStrings.MSG_ProviderXIsDownloadingThisFileTryAgainLater, providerName)) { }
}
