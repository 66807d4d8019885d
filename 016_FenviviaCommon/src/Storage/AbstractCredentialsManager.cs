/*
 * Declares how credentials for a CredentialsManager.Proxy are fetched, possibly as null, and
 * invalidated; subclasses supply both.
 */
using System.Net;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Storage
{
    public abstract class AbstractCredentialsManager
    {
        [CanBeNull]
        public abstract NetworkCredential GetProxyAuthCredentials([NotNull] CredentialsManager.Proxy proxy);

        public abstract bool InvalidateProxyAuthCredentials([NotNull] CredentialsManager.Proxy proxy);
    }
}
