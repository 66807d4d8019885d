/*
 * Carries the data for navigating to the view that reports that a public link cannot be shared: a
 * provider name, a flag and a list of provider loaders. Instances come only through Create, since
 * the constructor has no access modifier and is therefore private. Its properties have public
 * setters, so they can still be changed after creation.
 */
using Rentevia.Desktop.Locations;
using System.Collections.Generic;

namespace Rentevia.UI.ViewModels
{
    public class SharePublicLinkNotSupportedEventArgs : SecNavigationEventArgs
    {
        public string ProviderName { get; set; }
        public bool IsProvider { get; set; }
        public IEnumerable<AbstractProviderLoader> SupportedProviders { get; set; }

        SharePublicLinkNotSupportedEventArgs(string providerName, bool isProvider, IEnumerable<AbstractProviderLoader> supportedProviders) : base("SharePublicLinkNotSupported")
        {
            ProviderName = providerName;
            IsProvider = isProvider;
            SupportedProviders = supportedProviders;
        }

        public static SharePublicLinkNotSupportedEventArgs Create(string providerName, bool isProvider, IEnumerable<AbstractProviderLoader> supportedProviders)
        {
            return new SharePublicLinkNotSupportedEventArgs(providerName, isProvider, supportedProviders);
        }
    }
}
