/*
 * Turns certificates into CertificateInfo values holding issuer, subject, thumbprint, serial
 * number and validity dates. A chain becomes an array in chain-element order, and an
 * X509Certificate is wrapped and routed through the X509Certificate2 overload.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Net45.Helpers
{
    public static class CertificateConverter
    {
        [NotNull]
        public static CertificateInfo[] Convert([NotNull] X509Chain chain)
        {
            // Cast is needed because ChainElements is a non-generic collection.
            var certificates = chain.ChainElements.Cast<X509ChainElement>().Select(certificate => new CertificateInfo(certificate.Certificate.Issuer, certificate.Certificate.Subject, certificate.Certificate.Thumbprint, certificate.Certificate.SerialNumber, certificate.Certificate.NotBefore, certificate.Certificate.NotAfter)).ToArray();

            return certificates;
        }

        [NotNull]
        public static CertificateInfo Convert([NotNull] X509Certificate certificate)
        {
            // The wrap supplies Thumbprint, NotBefore and NotAfter, which X509Certificate lacks.
            var info = Convert(new X509Certificate2(certificate));

            return info;
        }

        [NotNull]
        public static CertificateInfo Convert([NotNull] X509Certificate2 certificate)
        {
            var info = new CertificateInfo(certificate.Issuer, certificate.Subject, certificate.Thumbprint, certificate.SerialNumber, certificate.NotBefore, certificate.NotAfter);

            return info;
        }
    }
}
