/*
 * Like the general client factory but without an offline flag, it returns a non-null IHttpClient,
 * optionally given an ETag cache.
 */
using System.Runtime.CompilerServices;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Http
{
    public abstract class AbstractUploadHttpClientFactory
    {
        [NotNull]
        public abstract IHttpClient Create(IETagCache etagCache = null);
	}
}
