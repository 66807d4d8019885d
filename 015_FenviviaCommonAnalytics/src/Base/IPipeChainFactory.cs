/*
 * Fluent builder contract for an analytics pipe chain: each Add method returns the factory so
 * calls can be chained.
 */
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Analytics.Base
{
    public interface IPipeChainFactory
    {
        IPipeChainFactory AddEncryptor(IAesKey key);
        IPipeChainFactory AddPersister(string filePath, int maxItemCount);
        IPipeChainFactory AddBulker(int chunkSize, int maxitemCount);
        IPipeChainFactory AddChangeFilter();
        IPipeChainFactory AddExponentialBackoff();
        void CreateAnalyticsEndPoint(IHttpClient client, string url, string authToken, string environmentToken);
        /// <summary>
        /// Returns the assembled chain, whose outer stage accepts single Activity items.
        /// </summary>
        IReceiver<Activity> CreatePipeChain();
    }
}
