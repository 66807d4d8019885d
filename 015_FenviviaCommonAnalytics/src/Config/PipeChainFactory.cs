/*
 * Builds a chain of analytics stages in front of an HTTP analytics operator. Each Add call appends
 * a function that wraps the next stage, and returns the factory so calls can be chained.
 * CreateAnalyticsEndPoint stores the innermost operator. CreatePipeChain applies the functions
 * from last to first, so stages run in the order they were added. If a stage does not accept what
 * its neighbour passes on, building throws PipeChainOutOfOrderException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics.Config
{
    public class PipeChainFactory : IPipeChainFactory
    {
        private readonly CancellationToken _cancellationToken;
        /// <summary>
        /// Each entry takes the next stage, held as object because stages accept different item
        /// types, and returns a new stage that wraps it.
        /// </summary>
        private readonly List<Func<object, object>> _pipeFuncs;
        /// <summary>
        /// Innermost stage, which stays null until CreateAnalyticsEndPoint runs, so call that
        /// before CreatePipeChain.
        /// </summary>
        private object _endPoint;

        public PipeChainFactory(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            _pipeFuncs = new List<Func<object, object>>();
        }

        public IPipeChainFactory AddEncryptor(IAesKey key)
        {
            _pipeFuncs.Add(GenericPipeChainFunctionFactory<Activity>.Encryptor(key));
            Log.Analytics.Info("Added Encryptor");
            return this;
        }

        public IPipeChainFactory AddPersister(string filePath, int maxItemCount)
        {
            _pipeFuncs.Add(GenericPipeChainFunctionFactory<Activity>.Persister(filePath, maxItemCount, _cancellationToken));
            Log.Analytics.Info("Added Persister");
            return this;
        }

        public IPipeChainFactory AddBulker(int chunkSize, int maxItemCount)
        {
            _pipeFuncs.Add(GenericPipeChainFunctionFactory<Activity>.Bulker(chunkSize, maxItemCount));
            Log.Analytics.Info("Added Bulker");
            return this;
        }

        public IPipeChainFactory AddChangeFilter()
        {
            // The cast runs only when CreatePipeChain applies this function, so if the following
            // stage is not an IReceiver<Activity>, the failure comes at build time.
            _pipeFuncs.Add(o => new ChangeFilter(PipeObjectTransformer.ObjectToReceiver<Activity>(o)));
            Log.Analytics.Info("Added ChangeFilter");
            return this;
        }

        public IPipeChainFactory AddExponentialBackoff()
        {
            // Typed on IList<Activity>, unlike the other stages, which are typed on single
            // Activity items.
            _pipeFuncs.Add(GenericPipeChainFunctionFactory<IList<Activity>>.ExponentialBackoff(_cancellationToken));
            Log.Analytics.Info("Added ExponentialBackoff");
            return this;
        }


        public void CreateAnalyticsEndPoint(IHttpClient client, string url, string authToken, string environmentToken)
        {
            _endPoint = new SecAnalyticsOperator(client, url, authToken, environmentToken);
            Log.Analytics.Info("Added SecAnalyticsOperator");
        }

        public IReceiver<Activity> CreatePipeChain()
        {
            var func = _endPoint;
            // Example: adding Encryptor, Persister and Bulker makes i=2 wrap the endpoint in
            // Bulker, then Persister wraps that, and Encryptor ends up outermost; with no stages,
            // the endpoint itself is returned.
            for (var i = _pipeFuncs.Count - 1; i >= 0; i--)
                func = _pipeFuncs[i](func);
            Log.Analytics.Info("Created PipeChain");
            return PipeObjectTransformer.ObjectToReceiver<Activity>(func);
        }
    }

    internal class PipeObjectTransformer
    {
        public static IReceiver<T> ObjectToReceiver<T>(object obj)
        {
            var receiver = obj as IReceiver<T>;
            return receiver != null ? receiver : throw new PipeChainOutOfOrderException(typeof(IReceiver<T>), obj.GetType());
        }
    }


    public class PipeChainOutOfOrderException : Exception
    {
        public PipeChainOutOfOrderException(Type expectedType, Type actualType)
            : base($"Expected: {expectedType}{Environment.NewLine}" +
                   $"Actual: {actualType}")
        {
        }
    }
}
