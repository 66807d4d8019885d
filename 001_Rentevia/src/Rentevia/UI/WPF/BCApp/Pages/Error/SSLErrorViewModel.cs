/*
 * Backs the SSL error page: reactive properties hold the rejected certificate, its error text and
 * the page's display toggles, and the bound commands act on them. Continuing registers the shown
 * certificate with the application server, kept permanently or not as the save toggle says, and
 * then reports a retry to the authentication service. The option to proceed with the certificate
 * appears only when the advanced region is open, there are no SSL errors and the server allows
 * custom certificate pinning.
 */
using System.Reactive.Linq;
using System.Security.Cryptography.X509Certificates;
using Rentevia.Assets;
using Rentevia.Core.Annotations;
using Rentevia.Core.Authentication;
using Rentevia.Core.KeyServer;
using Rentevia.UI.Analytics;
using Rentevia.UI.WPF.BCApp.Navigation;
using GalaSoft.MvvmLight.Command;
using Reactive.Bindings;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.BCApp.Pages.Error
{
    public partial class SSLErrorViewModel : AbstractPageViewModel
    {
        private readonly AuthenticationService _authenticationService;

        private readonly ApplicationServer _applicationServer;

        public ReactiveProperty<CertificateInfo> CertificateInfo { get; }

        public ReactiveProperty<string> SSLErrors { get; }

        public ReactiveProperty<bool> HasSSLErrors { get; }

        public ReactiveProperty<bool> CanShowOfflineButton { get; }

        public ReactiveProperty<bool> AdvancedRegionUncollapsed { get; }

        public ReactiveProperty<bool> ShowProceedWithCertificateOptions { get; }

        public ReactiveProperty<bool> SaveCertificatePermanently { get; }

        private void ContinueWithCertificate()
        {
            // This runs before the retry result is reported, so the certificate is already
            // registered when the retry is signalled.
            _applicationServer.AddCustomCertificate(this.CertificateInfo.Value, this.SaveCertificatePermanently.Value);

            _authenticationService.Report(new RenteviaRetryAuthenticationResult());
        }

        public ReactiveCommand ContinueCommand { get; }

        public ReactiveCommand QuitCommand { get; }

        public ReactiveCommand ContinueOfflineCommand { get; }

        public ReactiveCommand ShowAdvancedOptionsCommand { get; }

        public ReactiveCommand LearnMoreCommand { get; }

        /// <summary>
        /// Example: uncollapsed true, hasErrors false and pinning allowed gives true; any SSL error
        /// or disallowed pinning hides the proceed options.
        /// </summary>
        private bool HandleProceedWithCertificate(bool uncollapsed, bool hasErrors) => uncollapsed && !hasErrors && _applicationServer.AllowCustomCertificatePinning;

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void HandleContinue(object obj)
        {
            this.ContinueWithCertificate();
        }
    }
}
