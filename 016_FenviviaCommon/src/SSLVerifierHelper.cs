using System;
using Fenvivia.Common.Http;

namespace Fenvivia.Common
{
    /// <summary>
    /// Static facade over AbstractSSLVerifierHelper; Implementation is set at program start.
    /// </summary>
    public static class SSLVerifierHelper
    {
        public static AbstractSSLVerifierHelper Implementation { get; set; }

        public static void AddSSLVerifier(SSLVerifier verifier)
        {
            Implementation.AddSSLVerifier(verifier);
        }

        public static void RemoveSSLVerifier(SSLVerifier verifier)
        {
            Implementation.RemoveSSLVerifier(verifier);
        }

        public static bool IsSSLException(Exception e)
        {
            return Implementation.IsSSLException(e);
        }
    }
}
