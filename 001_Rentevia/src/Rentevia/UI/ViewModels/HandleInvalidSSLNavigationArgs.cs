/*
 * Carries what the invalid-certificate page needs: the certificate details, whether to offer an
 * offline button and custom certificate pinning, and the callback that receives the user's choice
 * as an ISSLHandleContext. Instances come only from Create, and the base receives the page name
 * "InvalidSSL".
 */
using System;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Http;

namespace Rentevia.UI.ViewModels
{
    public class HandleInvalidSSLNavigationArgs : SecNavigationEventArgs
    {
        public CertificateInfo CertificateInfo { get; private set; }
        public bool ShowOfflineButton { get; private set; }
        public Action<ISSLHandleContext> CompletionHandler { get; private set; }
        public bool AllowCustomCertificatePinning { get; private set; }

        [NotNull]
        public static HandleInvalidSSLNavigationArgs Create(CertificateInfo certificateInfo, bool showOfflineButton, bool allowCustomCertificatePinning, Action<ISSLHandleContext> completionHandler)
        {
            return new HandleInvalidSSLNavigationArgs(certificateInfo, showOfflineButton, allowCustomCertificatePinning, completionHandler);
        }

        private HandleInvalidSSLNavigationArgs(CertificateInfo certificateInfo, bool showOfflineButton, bool allowCustomCertificatePinning, Action<ISSLHandleContext> completionHandler) : base("InvalidSSL")
        {
            CertificateInfo = certificateInfo;
            CompletionHandler = completionHandler;
            ShowOfflineButton = showOfflineButton;
            AllowCustomCertificatePinning = allowCustomCertificatePinning;
        }
    }
}
