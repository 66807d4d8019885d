using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Fenvivia.Common.Http.Exceptions;

namespace Fenvivia.Common.Http {

    /// <summary>
    /// This handler is used for requests that shall not be send over the network.
    /// </summary>
    public class OfflineClientHandler : HttpClientHandler {

        public OfflineClientHandler() : base() {

        }

        /// <summary>
        /// Every request fails without network access, raising the same exception type as an
        /// unreachable host so callers treat it as offline.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) {
            throw new HttpRequestException("offline filesystem", new UnknownHostException());
        }
    }
}
