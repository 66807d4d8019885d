/*
 * Runs one background consumer over a blocking queue of activities and feeds each one into the
 * current pipe chain. Track enqueues. Create starts Run, which dequeues and calls the receiver
 * under _receiverLock, so SwapReceiver can replace the chain only between items. Pause and
 * Continue share _pauseTokenSource: while it exists, Run holds each dequeued item until Continue
 * cancels it or the main token is cancelled. The constructor is private, so Create is the only way
 * to get a running instance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Collections;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics
{
	public class EntryPoint
	{
		/// <summary>
		/// Track drops new activities once the queue holds this many, so up to 100 items wait for
		/// the consumer.
		/// </summary>
		private const int MaxItemsInQueue = 100;
		private readonly IBlockingCollection<Activity> _blockingQueue;
		private readonly CancellationToken _cancellationToken;
		private readonly Func<bool> _didUserEnableAnalytics;
		private readonly object _pauseTokenLock;
		private readonly object _receiverLock;
		public Task Runner;
		private CancellationTokenSource _pauseTokenSource;
		private IReceiver<Activity> _receiver;

		private EntryPoint(IPipeChainFactory pipeChainFactory, Func<bool> didUserEnableAnalytics, CancellationToken cancellationToken)
		{
			_receiverLock = new object();
			_pauseTokenLock = new object();
			_cancellationToken = cancellationToken;

			_blockingQueue = CollectionFactory.Implementation.CreateBlockingCollection<Activity>();
			// A null factory here leaves the instance paused from the start.
			SwapReceiver(pipeChainFactory);

			_didUserEnableAnalytics = didUserEnableAnalytics;
		}

		public void SwapReceiver(IPipeChainFactory pipeChainFactory)
		{
			if (_cancellationToken.IsCancellationRequested)
			{
				return;
			}
			lock (_receiverLock)
			{
				if (pipeChainFactory == null)
				{
					_receiver = null;
					Pause();
					return;
				}
				// Every new chain gets HandleDataProcessedEvent attached; the previous receiver is
				// simply replaced.
				_receiver = pipeChainFactory.CreatePipeChain();
				_receiver.DataProcessedEventHandler += HandleDataProcessedEvent;
			}
		}

		private void Start()
		{
			// Runner is kept public so callers can observe or await the consumer task.
			Runner = Task.Factory.StartNew(Run);
		}

		public void Pause()
		{
			if (_cancellationToken.IsCancellationRequested)
			{
				return;
			}
			lock (_pauseTokenLock)
			{
				// An existing source is kept, so repeated Pause calls never replace a token Run
				// may already be waiting on.
				if (_pauseTokenSource == null)
				{
					_pauseTokenSource = new CancellationTokenSource();
				}
			}
		}

		public void Continue()
		{
			if (_cancellationToken.IsCancellationRequested)
			{
				return;
			}
			lock (_pauseTokenLock)
			{
				// Cancelling signals the wait handle Run may be blocked on; clearing the field
				// lets later items pass without waiting.
				_pauseTokenSource?.Cancel();
				_pauseTokenSource = null;
			}
		}

		private void Run()
		{
			Log.Analytics.Info("Analytics task Started");
			try
			{
				foreach (var activity in _blockingQueue.GetConsumingEnumerable(_cancellationToken))
				{
					// Read once per item, so a Pause issued after this read only affects the next
					// item.
					var pauseToken = _pauseTokenSource?.Token;
					if (pauseToken.HasValue)
					{
						// Blocks until either the main token is cancelled or Continue cancels the
						// pause token; the dequeued item is held meanwhile.
						WaitHandle.WaitAny(new[] {_cancellationToken.WaitHandle, pauseToken.Value.WaitHandle});
					}

					// If the wait ended because of main cancellation, this leaves the loop through
					// the catch below instead of forwarding the item.
					_cancellationToken.ThrowIfCancellationRequested();
					lock (_receiverLock)
					{
						_receiver?.Receive(activity);
					}
				}
			}
			catch (OperationCanceledException)
			{
				// On cancellation while paused, the remaining queue is abandoned; otherwise the
				// queued items are drained into the receiver.
				if (_pauseTokenSource != null)
				{
					return;
				}
				try
				{
					// Drains at most the count seen at cancellation, waiting up to 100 ms per item
					// and stopping at the first timeout; with 3 items queued, up to 3 reach the
					// receiver.
					for (var count = _blockingQueue.Count; count > 0; count--)
					{
						if (!_blockingQueue.TryTake(out var activity, TimeSpan.FromMilliseconds(100)))
						{
							return;
						}
						lock (_receiverLock)
						{
							_receiver?.Receive(activity);
						}
					}
				}
				catch (Exception e)
				{
					Log.Analytics.Error("EntryPoint - Analytics stopped working");
					Log.Analytics.Error(e);
				}
			}
			catch (Exception e)
			{
				Log.Analytics.Error("EntryPoint - Analytics stopped working");
				Log.Analytics.Error(e);
			}
		}

		public void Track(Activity activity)
		{
			// An activity is dropped when the user setting is off, when the queue is at its cap,
			// or after cancellation.
			if (!_didUserEnableAnalytics()
				|| _blockingQueue.Count >= MaxItemsInQueue
				|| _cancellationToken.IsCancellationRequested)
			{
				return;
			}

			_blockingQueue.Add(activity);
		}

		private static void HandleDataProcessedEvent(object sender, DataProcessedEventArgs args)
		{
			// An Error status becomes an exception raised inside the final stage's Receive. It
			// travels back up the synchronous chain to Run, whose general catch logs it and ends
			// the consumer loop.
			if (args.StatusCode == AnalyticsStatusCode.Error)
			{
				throw new Exception(args.Message);
			}
		}

		public static EntryPoint Create(IPipeChainFactory pipeChainFactory, Func<bool> didUserEnableAnalytics, CancellationToken cancellationToken)
		{
			var entryPoint = new EntryPoint(pipeChainFactory, didUserEnableAnalytics, cancellationToken);
			// Starting only after construction means Run never sees a half-initialised receiver or
			// queue.
			entryPoint.Start();
			return entryPoint;
		}
	}
}
