using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Certificate pinning for a set of hosts: a connection to one of them is accepted only when
    /// its certificate chain holds one of the thumbprints.
    /// </summary>
    public class SSLVerifier
    {
        private readonly string[] _hosts;
        private readonly string[] _thumbprints;

        public SSLVerifier(string[] hosts, string[] thumbprints)
        {
            _hosts = hosts ?? new string[0];
            _thumbprints = thumbprints ?? new string[0];
        }

        public bool ContainsHost(string host)
        {
            return _hosts.Any(h => string.Equals(h, host, StringComparison.OrdinalIgnoreCase));
        }

        public bool VerifyThumbprints(IEnumerable<string> thumbprints)
        {
            return thumbprints.Any(t => _thumbprints.Any(p => string.Equals(p, t, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public static class SSLVerifierHelper
    {
        public static AbstractSSLVerifierHelper Implementation { get; set; }
    }

    /// <summary>
    /// A certificate as shown to the user when it fails the check.
    /// </summary>
    public class CertificateInfo
    {
        public CertificateInfo(string issuer, string subject, string thumbprint, string serialNumber, DateTime notBefore, DateTime notAfter)
        {
            Issuer = issuer;
            Subject = subject;
            Thumbprint = thumbprint;
            SerialNumber = serialNumber;
            NotBefore = notBefore;
            NotAfter = notAfter;
        }

        public string Issuer { get; }
        public string Subject { get; }
        public string Thumbprint { get; }
        public string SerialNumber { get; }
        public DateTime NotBefore { get; }
        public DateTime NotAfter { get; }
    }
}
