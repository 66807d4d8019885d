using System;
using CefSharp.Example.RequestEventHandler;
using Fenvivia.Common;

using CefSharp;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// CT event handler will ignore the CT flag of cef which we don't have since we have our own ssl pinning.
    /// It will route all events same as the CefEventHandler
    /// </summary>
    public class CTIgnoringRequestHandler : CefEventHandler
    {
        public CTIgnoringRequestHandler() : base()
        {
            base.OnCertificateErrorEvent += this.CTIgnoringRequestHandler_OnCertificateErrorEvent;
        }

        /// <summary>
        /// Hides the base event so subscribers receive only errors that are not
        /// certificate-transparency errors.
        /// </summary>
        public new event EventHandler<OnCertificateErrorEventArgs> OnCertificateErrorEvent;

        private void CTIgnoringRequestHandler_OnCertificateErrorEvent(object sender, OnCertificateErrorEventArgs args)
        {
            // -214 == ERR_CERTIFICATE_TRANSPARENCY_REQUIRED
            if (args.ErrorCode == CefErrorCode.CertificateTransparencyRequired)
            {
                // Transparency errors are accepted here and never forwarded, because pinning
                // covers these certificates.
                args.Callback.Continue(true);
                args.ContinueAsync = true;

                return;
            }

            this.OnCertificateErrorEvent?.Invoke(sender, args);
        }

        /// <summary>
        /// Detaching in the finalizer does not stop the base handler from keeping this object alive
        /// while it is subscribed.
        /// </summary>
        ~CTIgnoringRequestHandler()
        {
            base.OnCertificateErrorEvent -= this.CTIgnoringRequestHandler_OnCertificateErrorEvent;
        }
    }
}
