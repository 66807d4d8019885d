/*
 * Declares a factory that returns a non-null IHttpClient, optionally given an ETag cache and an
 * offline flag.
 */
using System.Runtime.CompilerServices;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Http
{
    public abstract class AbstractHttpClientFactory
    {
        [NotNull]
        public abstract IHttpClient Create(IETagCache etagCache = null, bool runOffline = false);
    }
}
