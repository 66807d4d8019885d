/*
 * An HttpClient variant that always passes false where the default factory passes its runOffline
 * flag.
 */
using Rentevia.Core.Annotations;
using System.Net.Http;

namespace Fenvivia.Common.Http
{
    public class UploadHttpClient : HttpClient
    {
        /// <inheritdoc />
        public UploadHttpClient([CanBeNull] IETagCache etagCache = null) : base(etagCache, false)
        {
        }
    }
}
