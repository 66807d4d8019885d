using System;
using System.Reactive.Linq;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Rentevia.Assets.Strings;
using Rentevia.Core.Authentication;
using Rentevia.Core.KeyServer;
using Rentevia.UI.ViewModels;
using Fenvivia.Common;
using Fenvivia.Common.Http;

namespace Rentevia.UI.WPF.BCApp.Pages.Error
{
    /// <summary>
    /// The page's state and commands, and the certificate the navigation brings.
    /// </summary>
    public partial class SSLErrorViewModel
    {
        public SSLErrorViewModel()
        {
            _authenticationService = ServicesHolder.AuthenticationService;
            _applicationServer = ApplicationServer.Current;

            CertificateInfo = new ReactiveProperty<CertificateInfo>().AddTo(Disposable);
            SSLErrors = new ReactiveProperty<string>().AddTo(Disposable);
            HasSSLErrors = SSLErrors.Select(errors => !string.IsNullOrEmpty(errors)).ToReactiveProperty().AddTo(Disposable);
            CanShowOfflineButton = new ReactiveProperty<bool>().AddTo(Disposable);
            AdvancedRegionUncollapsed = new ReactiveProperty<bool>().AddTo(Disposable);
            SaveCertificatePermanently = new ReactiveProperty<bool>().AddTo(Disposable);
            ShowProceedWithCertificateOptions = AdvancedRegionUncollapsed
                .CombineLatest(HasSSLErrors, HandleProceedWithCertificate)
                .ToReactiveProperty()
                .AddTo(Disposable);

            ContinueCommand = ShowProceedWithCertificateOptions.ToReactiveCommand().AddTo(Disposable);
            ContinueCommand.Subscribe(HandleContinue).AddTo(Disposable);

            QuitCommand = new ReactiveCommand().AddTo(Disposable);
            QuitCommand.Subscribe(_ => App.LegacyRenteviaApp.Exit()).AddTo(Disposable);

            ContinueOfflineCommand = CanShowOfflineButton.ToReactiveCommand().AddTo(Disposable);
            ContinueOfflineCommand.Subscribe(_ => _authenticationService.Report(new RenteviaRetryOfflineAuthenticationResult())).AddTo(Disposable);

            ShowAdvancedOptionsCommand = new ReactiveCommand().AddTo(Disposable);
            ShowAdvancedOptionsCommand.Subscribe(_ => AdvancedRegionUncollapsed.Value = !AdvancedRegionUncollapsed.Value).AddTo(Disposable);

            LearnMoreCommand = new ReactiveCommand().AddTo(Disposable);
            LearnMoreCommand.Subscribe(_ => Launcher.LaunchWebsite(Internals.Url_Troubleshoot)).AddTo(Disposable);
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            if (args is HandleInvalidSSLNavigationArgs sslArgs)
            {
                CertificateInfo.Value = sslArgs.CertificateInfo;
                CanShowOfflineButton.Value = sslArgs.ShowOfflineButton;
                AdvancedRegionUncollapsed.Value = false;
            }
        }
    }
}
