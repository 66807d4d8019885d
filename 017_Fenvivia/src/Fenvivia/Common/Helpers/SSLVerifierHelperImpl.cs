/*
 * Checks server TLS certificates against registered per-host verifiers by hooking a validation
 * callback into the process-wide ServicePointManager. The callback is attached when a verifier is
 * added to an empty list, and detached when a removal leaves the list empty. During validation,
 * any policy error rejects the certificate. Otherwise the thumbprints of the presented certificate
 * and of each chain element are logged, gathered, and handed to the first verifier that matches
 * the request's host.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Collections.Generic;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Helpers
{
	public class SSLVerifierHelperImpl : AbstractSSLVerifierHelper
	{
		private readonly List<SSLVerifier> verifierList = new List<SSLVerifier>();

		public SSLVerifierHelperImpl()
		{
		}

		private bool VerifyCertificateChain(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			if (errors != SslPolicyErrors.None)
			{
				return false;
			}

			X509Certificate2 clientCert = new X509Certificate2(certificate);
			List<string> certificateThumbprints = new List<string> { clientCert.Thumbprint };

			DumpCertificate(clientCert);

			foreach (X509ChainElement chainelem in chain.ChainElements)
			{
				X509Certificate2 chainCert = new X509Certificate2(chainelem.Certificate);
				certificateThumbprints.Add(chainCert.Thumbprint);

				DumpCertificate(chainCert);
			}

			// Senders other than HttpWebRequest give no host to match, so they are accepted once
			// the policy checks pass.
			HttpWebRequest httpWebRequest = sender as HttpWebRequest;
			if (httpWebRequest == null)
			{
				Log.Network.Info("" + 
					"Non HTTP request. Returning without check.");
				
				return true;
			}

			string host = httpWebRequest.Host;

			// Only the first verifier that claims the host decides the result; hosts that no
			// verifier claims fall through and are accepted.
			foreach (SSLVerifier verifier in this.verifierList)
			{
				if (verifier.ContainsHost(host))
				{
					bool verify = verifier.VerifyThumbprints(certificateThumbprints);

					Log.Network.Info(
						"SSL certificate check. Host=[{0}], Result={1}.",
						host,
						verify);

					return verify;
				}
			}

			return true;
		}

		private static void DumpCertificate(X509Certificate2 x509Certificate2)
		{
			Log.Network.Info(
				"Verifying certificate: Issuer=[{0}], Subject=[{1}], Thumbprint=[{2}], NotBefore=[{3}], NotAfter=[{4}], SerialNumber=[{5}]",
				x509Certificate2.Issuer,
				x509Certificate2.Subject,
				x509Certificate2.Thumbprint,
				x509Certificate2.NotBefore,
				x509Certificate2.NotAfter,
				x509Certificate2.SerialNumber);
		}

		public override void AddSSLVerifier(SSLVerifier verifier)
    {
			if (!ListValidation.IsNotEmpty(this.verifierList))
			{
				ServicePointManager.ServerCertificateValidationCallback += this.VerifyCertificateChain;
			}

			this.verifierList.Add(verifier);
		}

		public override void RemoveSSLVerifier(SSLVerifier verifier)
    {
			this.verifierList.Remove(verifier);

			if (!ListValidation.IsNotEmpty(this.verifierList))
			{
				ServicePointManager.ServerCertificateValidationCallback -= this.VerifyCertificateChain;
			}
		}

    /// <summary>
    /// GetBaseException yields the innermost exception, so an AuthenticationException wrapped
    /// inside other exceptions still counts.
    /// </summary>
    public override bool IsSSLException(Exception e)
    {
			return e.GetBaseException() is System.Security.Authentication.AuthenticationException;
    }
	}
}
