/*
 * Builds a chain of analytics stages in front of an HTTP endpoint. Each Add method records a
 * delegate rather than building a stage, and CreateAnalyticsEndPoint stores the terminal receiver.
 * CreatePipeChain builds the stages only when called, so the endpoint must be set first. Every Add
 * call returns the factory for chaining, and the call order is the order activities pass through.
 * Adjacent stages must agree on types: a Bulker turns single activities into lists, so anything
 * added after it must accept IList<Activity>.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Analytics.Config
{
    public class PipeChainFactory : IPipeChainFactory
    {
        private readonly CancellationToken _cancellationToken;
        /// <summary>
        /// Each delegate takes the next receiver as object and casts it. A mismatched pair
        /// therefore shows up only when CreatePipeChain runs, as an InvalidCastException.
        /// </summary>
        private readonly List<Func<object, object>> _pipeList;
        private object _receiver;

        public PipeChainFactory(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _pipeList = new List<Func<object, object>>();
        }

        public IPipeChainFactory AddEncryptor(IAesKey key)
        {
            _pipeList.Add(receiver => new Encryptor<Activity>((IReceiver<Activity>) receiver, key));
            Log.Analytics.Info("Encryptor added", null);
            return this;
        }

        public IPipeChainFactory AddPersister(string filePath, int maxItemCount)
        {
            // The persister, like ExponentialBackoff, gets the token passed to this factory's
            // constructor.
            _pipeList.Add(receiver =>
                new Persister<Activity>((IReceiver<Activity>) receiver, filePath, maxItemCount, _cancellationToken));
            Log.Analytics.Info("Persister added", null);
            return this;
        }

        public IPipeChainFactory AddBulker(int chunkSize, int maxItemCount)
        {
            // The next receiver must take lists, so whatever is added after this must be a list
            // stage or the endpoint.
            _pipeList.Add(receiver =>
                new Bulker<Activity>((IReceiver<IList<Activity>>) receiver, chunkSize, maxItemCount));
            Log.Analytics.Info("Bulker added", null);
            return this;
        }

        public IPipeChainFactory AddChangeFilter()
        {
            _pipeList.Add(receiver => new ChangeFilter((IReceiver<Activity>) receiver));
            Log.Analytics.Info("ChangeFilter added", null);
            return this;
        }

        public IPipeChainFactory AddExponentialBackoff()
        {
            _pipeList.Add(receiver =>
                new ExponentialBackoff<IList<Activity>>((IReceiver<IList<Activity>>) receiver, _cancellationToken));
            Log.Analytics.Info("ExponentialBackoff added", null);
            return this;
        }

        public void CreateAnalyticsEndPoint(IHttpClient client, string url, string authToken, string environmentToken)
        {
            // A second call replaces the endpoint. Without any call, the chain is built on null.
            _receiver = new SecAnalyticsOperator(client, url, authToken, environmentToken);
            Log.Analytics.Info("SecAnalyticsOperator added", null);
        }

        /// <summary>
        /// Wraps the endpoint in the stages from the last added to the first, so the first stage
        /// added receives the activities first.
        /// </summary>
        public IReceiver<Activity> CreatePipeChain()
        {
            var receiver = _receiver;
            // Example: AddChangeFilter then AddBulker. The loop first wraps the endpoint in a
            // Bulker, then wraps that in a ChangeFilter, giving ChangeFilter, then Bulker, then
            // the endpoint.
            for (var i = _pipeList.Count - 1; i >= 0; i--)
                receiver = _pipeList[i](receiver);
            Log.Analytics.Info("PipeChain created", null);
            // Throws when the outermost object can't take single activities. Examples are a chain
            // whose first stage is ExponentialBackoff over lists, or no stages with a null
            // endpoint.
            return receiver as IReceiver<Activity> ?? throw new PipeChainOutOfOrderException(typeof(IReceiver<Activity>), receiver?.GetType());
        }
    }
}
