/*
 * Its message formats the provider name into the same localized string used by
 * OnDemandAlreadyDownloadingException.
 */
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Exceptions;

public class OnDemandTimeoutException : OnDemandException
{
    public OnDemandTimeoutException(string providerName)
        : base(string.Format(SecStrings.MSG_ProviderXIsDownloadingThisFileTryAgainLater, providerName)) { }
}
