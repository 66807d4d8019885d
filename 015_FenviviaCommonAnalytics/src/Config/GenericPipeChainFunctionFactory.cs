/*
 * Each method returns a function that takes the next stage as a plain object, converts it with
 * PipeObjectTransformer.ObjectToReceiver and wraps it in a pipe stage for T. Because each function
 * needs its successor, a chain is built from the last stage backwards.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Analytics.Config
{
	internal class GenericPipeChainFunctionFactory<T>
	{
		public static Func<object, object> Encryptor(IAesKey key)
		{
			return (obj => new Encryptor<T>(PipeObjectTransformer.ObjectToReceiver<T>(obj), key));
		}

		public static Func<object, object> Bulker(int chunkSize, int maxItemCount)
		{
			// The next stage is converted to a receiver of IList<T>, so whatever follows a Bulker
			// must accept lists.
			return (obj => new Bulker<T>(PipeObjectTransformer.ObjectToReceiver<IList<T>>(obj), chunkSize, maxItemCount));
		}

		public static Func<object, object> ExponentialBackoff(CancellationToken cancellationToken)
		{
			return (obj => new ExponentialBackoff<T>(PipeObjectTransformer.ObjectToReceiver<T>(obj), cancellationToken));
		}

		public static Func<object, object> Persister(string filePath, int maxItemCount, CancellationToken cancellationToken)
		{
			return (obj => new Persister<T>(PipeObjectTransformer.ObjectToReceiver<T>(obj), filePath, maxItemCount, cancellationToken));
		}
	}
}
