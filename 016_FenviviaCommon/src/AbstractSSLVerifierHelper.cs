/*
 * Contract for adding and removing SSLVerifier instances and for testing whether a given exception
 * is SSL-related.
 */
using System;
using Fenvivia.Common.Http;

namespace Fenvivia.Common
{
    public abstract class AbstractSSLVerifierHelper
    {
        #region Public Methods

        public abstract void AddSSLVerifier(SSLVerifier verifier);

        public abstract void RemoveSSLVerifier(SSLVerifier verifier);

        public abstract bool IsSSLException(Exception e);

        #endregion
    }
}
