/*
 * Produces RestSharp IRestClient instances through a single factory method.
 */
using RestSharp;

namespace Rentevia.Core.IKeyServer
{
    public interface IRestClientFactory
    {
        IRestClient CreateRestClient();
    }
}
