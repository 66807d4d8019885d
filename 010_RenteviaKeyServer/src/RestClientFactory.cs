/*
 * Creates a new RestSharp RestClient with default settings on each call to CreateRestClient.
 */
using Rentevia.Core.IKeyServer;
using RestSharp;

namespace Rentevia.KeyServer
{
    public class RestClientFactory : IRestClientFactory
    {
        public IRestClient CreateRestClient()
        {
            return new RestClient();
        }
    }
}
