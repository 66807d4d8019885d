/*
 * Connects Chromium certificate errors to the base verifier checks. It listens to the request
 * handler's certificate error event only while at least one verifier is registered.
 * Certificate-transparency errors are answered by that handler and never arrive here. For each
 * error it records the reported status flags, rebuilds the chain without revocation checks and
 * passes the certificate, chain and request host to the base validation. An accepted certificate
 * lets the request continue, and a rejected one raises the invalid-certificate callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Rentevia.Core.Annotations;
using CefSharp;
using CefSharp.Example.RequestEventHandler;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Helpers;

namespace Rentevia.UI.WPF
{
    public class CefSharpSSLVerifierHelper : SSLVerifierHelper, IDisposable
    {
        [NotNull]
        private readonly CTIgnoringRequestHandler _eventHandler;

        public CefSharpSSLVerifierHelper(
            [NotNull] CTIgnoringRequestHandler eventHandler,
            [CanBeNull] InvalidCertificateDelegate invalidCertificateCallback)
            : base(invalidCertificateCallback)
        {
            _eventHandler = eventHandler;
        }

        public void Dispose()
        {
            // Unsubscribing a handler that was never attached is a no-op for C# events, so this is
            // harmless when no verifier was added.
            this.SSLVerifiers.Clear();
            _eventHandler.OnCertificateErrorEvent -= RequestHandlerOnCertificateErrorEvent;
        }

        public override void AddSSLVerifier(params SSLVerifier[] verifier)
        {
            // The check runs before the base adds the verifiers, so the subscription is made only
            // on the change from empty to non-empty. Adding more verifiers later does not attach
            // the handler twice.
            if (!this.SSLVerifiers.Any())
            {
                _eventHandler.OnCertificateErrorEvent += RequestHandlerOnCertificateErrorEvent;
            }

            base.AddSSLVerifier(verifier);
        }

        public override void RemoveSSLVerifier(SSLVerifier verifier)
        {
            base.RemoveSSLVerifier(verifier);

            // The handler is detached only after the last verifier is removed.
            if (!this.SSLVerifiers.Any())
            {
                _eventHandler.OnCertificateErrorEvent -= RequestHandlerOnCertificateErrorEvent;
            }
        }

        private void RequestHandlerOnCertificateErrorEvent(object sender, OnCertificateErrorEventArgs args)
        {
            var certificate = args.SSLInfo.X509Certificate;

            var requestUrl = args.RequestUrl;

            var sslInfo = args.SSLInfo;

            // The default status carries no flags. Otherwise each set flag becomes its own error
            // named after the flag, so two flags give two errors.
            if (sslInfo.CertStatus != default(CertStatus))
            {
                // Handle the summarized error statuses if they're available, these
                // are set on the response when one or more chain elements is invalid.
                foreach (Enum it in sslInfo.CertStatus.GetFlags())
                {
                    this.AddSSLErrors(new SSLError($"{it}", null));
                }
            }

            // On rejection the callback is not invoked.
            if (!this.HandleSSLVerification(certificate, requestUrl))
            {
                args.ContinueAsync = false;

                return;
            }

            args.ContinueAsync = true;

            // the certificate is accepted, so the request continues
            args.Callback.Continue(true);
        }

        public bool HandleSSLVerification(
            [NotNull] X509Certificate2 x509Certificate,
            [NotNull] string url)
        {
            CertificateInfo convertedCertificate = CertificateConverter.Convert(x509Certificate);

            // This starts as false, so any early exit raises the invalid-certificate callback in
            // the finally block. That includes a failed chain build and an exception from Build or
            // from parsing the URL.
            bool sslValidation = false;

            try
            {
                X509Chain x509ch = X509Chain.Create();

                // do NOT use revoke lists for our cert set viewtrust
                x509ch.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

                // check if buildable - should be cause cef has already validated the chain - but hey trust no one
                bool isChainBuildable = x509ch.Build(x509Certificate);

                if (!isChainBuildable)
                {
                    Log.Network.ErrorWithData($"[RenteviaWebAuthPageViewModel - {nameof(HandleSSLVerification)}] chain Building failed!", x509ch.ChainStatus);
                    // Each chain status entry becomes one error, carrying its status name and its
                    // detail text.
                    this.AddSSLErrors(x509ch.ChainStatus.Select(it => new SSLError($"{it.Status}", it.StatusInformation)).ToArray());

                    return false;
                }

                CertificateInfo[] certificateChain = CertificateConverter.Convert(x509ch);

                sslValidation = this.IsValidCertificate(convertedCertificate, certificateChain, new System.Uri(url).Host);

                return sslValidation;
            }
            finally
            {
                if (!sslValidation)
                {
                    RaiseOnInvalidCertificate(convertedCertificate);
                }
            }
        }
    }
}
