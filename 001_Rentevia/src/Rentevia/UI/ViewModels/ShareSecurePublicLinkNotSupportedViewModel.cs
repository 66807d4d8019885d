/*
 * Backs a view explaining that a secure public link cannot be shared, listing the providers that
 * do support it. On navigation with SharePublicLinkNotSupportedEventArgs it fills the sorted
 * provider list, the provider name and the IsProvider flag. ProviderName shows a localized
 * custom-locations label unless IsProvider is true. TryItNowCommand opens the website at
 * ApplicationServer.Current.WhisplyUrl and then invokes the CloseWindow callback passed to the
 * constructor.
 */
using Rentevia.Core.KeyServer;
using Rentevia.Desktop.Locations;
using Rentevia.Assets.Strings;
using Rentevia.UI.WPF.Helper;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using static Rentevia.Desktop.Locations.AbstractProviderLoader;

namespace Rentevia.UI.ViewModels
{
    public class ShareSecurePublicLinkNotSupportedViewModel : RenteviaBaseViewModel
    {
        public ShareSecurePublicLinkNotSupportedViewModel(Action closeWindow)
        {
            CloseWindow = closeWindow;

            TryItNowCommand = CreateRelayCommand(() =>
            {
                Launcher.LaunchWebsite(ApplicationServer.Current.WhisplyUrl);
                // CloseWindow may be null, in which case the website still opens and nothing
                // closes.
                CloseWindow?.Invoke();
            });
        }

        private List<LocationViewModel> _supportedProviders;
        public List<LocationViewModel> SupportedProviders
        {
            get { return _supportedProviders; }
            set { Set(() => SupportedProviders, ref _supportedProviders, value); }
        }

        private string _providerName;
        public string ProviderName
        {
            // The stored name is kept but hidden while IsProvider is false, so a later switch to
            // true shows it again.
            get { return IsProvider ? _providerName : SecStrings.LAB_CustomLocations_LOWCASE; }
            set { Set(() => ProviderName, ref _providerName, value); }
        }

        private bool _isProvider;
        public bool IsProvider
        {
            get { return _isProvider; }
            set { 
                Set(() => IsProvider, ref _isProvider, value);
                // ProviderName's getter depends on IsProvider, so bindings need this extra
                // notification or they keep the old text.
                RaisePropertyChanged(() => ProviderName);
            }
        }
        
        public Action CloseWindow { get; set; }

        public RelayCommand TryItNowCommand { get; set; }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            if (args is SharePublicLinkNotSupportedEventArgs sharePublicLinkNotSupportedEventArgs)
            {
                // Sorted by descending ActivationPriority, then by name, so higher-priority
                // providers lead the list and ties read alphabetically. A null SupportedProviders
                // in the arguments makes this line throw.
                SupportedProviders = sharePublicLinkNotSupportedEventArgs.SupportedProviders.OrderByDescending(p => p.ActivationPriority).ThenBy(p => p.GetDisplayName()).Select(p => new LocationViewModel(p.GetDisplayName(), LocationIconUtils.GetIconPath(p.ProviderId))).ToList();
                // Because the IsProvider setter re-raises ProviderName, these two assignments can
                // come in either order.
                ProviderName = sharePublicLinkNotSupportedEventArgs.ProviderName;
                IsProvider = sharePublicLinkNotSupportedEventArgs.IsProvider;
            }
        }
    }
}
