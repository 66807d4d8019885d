/*
 * Builds upload clients: each Create call returns a new UploadHttpClient around the given ETag
 * cache, which may be null.
 */
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Http
{
    public class UploadHttpClientFactoryImpl : AbstractUploadHttpClientFactory
    {
        /// <inheritdoc />
        [NotNull]
        public override IHttpClient Create(IETagCache etagCache = null)
        {
            var result = new UploadHttpClient(etagCache);
            return result;
        }
    }
}
