/*
 * Buffers incoming items in a bounded linked list and, once at least chunkSize are held, forwards
 * the first chunkSize as a new list. Items leave the buffer only when the final stage reports
 * Processed or CannotProcess; the reported number is then removed from the front.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.Analytics.Pipe.Base;

namespace Fenvivia.Common.Analytics.Pipe
{
	public class Bulker<T> : AbstractMiddleWare<T, IList<T>>
	{
		private readonly FixedSizedList _bulk;
		private readonly int _chunkSize;

		public Bulker(IReceiver<IList<T>> nextReceiver, int chunkSize, int maxItemCount) : base(nextReceiver)
		{
			_chunkSize = chunkSize;
			_bulk = new FixedSizedList(maxItemCount);
			DataProcessedEventHandler += HandleDataProcessedEvent;
		}

		private void HandleDataProcessedEvent(object sender, DataProcessedEventArgs args)
		{
			if (args.StatusCode == AnalyticsStatusCode.Processed || args.StatusCode == AnalyticsStatusCode.CannotProcess)
			{
				_bulk.RemoveFirstN(args.ElementsProcessed);
			}
		}

		public override void Receive(T obj)
		{
			_bulk.Add(obj);

			if (_bulk.Count >= _chunkSize)
			{
				// Sends a copy of the first chunk but keeps it buffered; with chunkSize 10 and no
				// acknowledgement yet, the 11th Receive sends items 1–10 again.
				Forward(_bulk.Take(_chunkSize).ToList());
			}
		}

		private class FixedSizedList : LinkedList<T>
		{
			private readonly int _maxListSize;

			public FixedSizedList(int maxListSize)
			{
				_maxListSize = maxListSize;
			}

			public void Add(T item)
			{
				if (Count >= _maxListSize)
				{
					// When the list is full, the oldest item is evicted first, so Count never
					// exceeds the configured maximum.
					RemoveFirst();
				}
				AddLast(item);
			}

			public void RemoveFirstN(int n){
				var i = 0;
				// RemoveFirst throws on an empty LinkedList, so n must not exceed Count.
				while (i++ < n)
				{
					RemoveFirst();
				}
			}
		}
	}
}
