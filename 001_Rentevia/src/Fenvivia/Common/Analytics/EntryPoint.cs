/*
 * Queues tracked activities and feeds them one at a time, on a background task, into a swappable
 * receiver chain. Create builds the instance and starts the loop, which is why the constructor is
 * private. Track enqueues only with consent and below a cap of 100. SwapReceiver, Pause and
 * Continue may be called from other threads, and _swapSync keeps a swap from overlapping a
 * delivery. Once the shared token is cancelled, these public calls return without effect.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Analytics.Pipe;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics
{
    public class EntryPoint
    {
        private readonly BlockingCollection<Activity> _queue;
        private readonly CancellationToken _cToken;
        private readonly object _pauseSyncRoot;
        private readonly object _swapSync;
        private readonly Func<bool> _didUserEnableAnalytics;
        public Task Runner;
        /// <summary>
        /// A non-null source means paused. The loop blocks on its wait handle until Continue
        /// cancels it or the main token fires.
        /// </summary>
        private CancellationTokenSource _pauseCts;
        private IReceiver<Activity> _receiver;

        private EntryPoint(IPipeChainFactory initialPipeChain, Func<bool> didUserEnableAnalytics,
            CancellationToken cToken)
        {
            _swapSync = new object();
            _pauseSyncRoot = new object();
            _cToken = cToken;
            _queue = new BlockingCollection<Activity>();
            SwapReceiver(initialPipeChain);
            _didUserEnableAnalytics = didUserEnableAnalytics;
        }

        public void SwapReceiver(IPipeChainFactory pipeChainFactory)
        {
            if (_cToken.IsCancellationRequested)
                return;

            lock (_swapSync)
            {
                if (pipeChainFactory == null)
                {
                    // A null factory drops the receiver and pauses. Queued activities then wait in
                    // the queue instead of being passed to a missing receiver.
                    _receiver = null;
                    Pause();
                    return;
                }

                _receiver = pipeChainFactory.CreatePipeChain();
                // Middleware forwards this property to the last receiver, so this handler joins
                // the endpoint's handler. On an Error status it throws from whatever code raises
                // the event.
                _receiver.DataProcessedEventHandler += (sender, data) =>
                {
                    if (data.StatusCode == AnalyticsStatusCode.Error)
                        throw new Exception(data.Message);
                };
            }
        }

        private void StartTrackingLoop()
        {
            // Runner holds the task running the loop.
            Runner = Task.Factory.StartNew(TrackingLoop);
        }

        public void Pause()
        {
            if (_cToken.IsCancellationRequested)
                return;

            lock (_pauseSyncRoot)
            {
                // Repeated Pause calls keep the existing source, so a single Continue resumes the
                // loop.
                if (_pauseCts == null)
                    _pauseCts = new CancellationTokenSource();
            }
        }

        public void Continue()
        {
            if (_cToken.IsCancellationRequested)
                return;

            lock (_pauseSyncRoot)
            {
                // Cancelling the source signals its wait handle, which releases a loop blocked in
                // WaitAny.
                _pauseCts?.Cancel();
                _pauseCts = null;
            }
        }

        private void TrackingLoop()
        {
            Log.Analytics.Info("Start tracking loop", null);
            try
            {
                foreach (var activity in _queue.GetConsumingEnumerable(_cToken))
                {
                    // The pause source is read once per activity, so a pause set after this read
                    // takes effect on the next item.
                    var ctsToken = _pauseCts?.Token;
                    if (ctsToken != null)
                        WaitHandle.WaitAny(new[] {_cToken.WaitHandle, ctsToken.Value.WaitHandle});

                    // After a wait ended by shutdown, this throws, sending control to the drain
                    // below instead of delivering the item.
                    _cToken.ThrowIfCancellationRequested();
                    lock (_swapSync)
                    {
                        _receiver?.Receive(activity);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // A loop that was paused when shutdown came exits without draining.
                if (_pauseCts != null)
                    return;

                try
                {
                    // ReSharper disable once ForCanBeConvertedToForeach
                    for (int i = 0, count = _queue.Count; i < count; i++)
                    {
                        if (!_queue.TryTake(out var activity, TimeSpan.FromMilliseconds(100)))
                            return;
                        lock (_swapSync)
                        {
                            _receiver?.Receive(activity);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Analytics.Error("Error in analytics tracking loop", ex);
                }
            }
            catch (Exception ex)
            {
                Log.Analytics.Error("Error in analytics tracking loop", ex);
            }
        }

        public void Track(Activity activity)
        {
            // The consent delegate is evaluated on every call, so a change takes effect on the
            // next Track.
            if (!_didUserEnableAnalytics())
                return;

            // Once 100 activities are queued, further ones are dropped silently instead of
            // blocking the caller.
            if (_queue.Count >= 100)
                return;

            if (_cToken.IsCancellationRequested)
                return;

            _queue.Add(activity);
        }

        public static EntryPoint Create(IPipeChainFactory pipeChainFactory,
            Func<bool> didUserEnableAnalytics, CancellationToken cancellationToken)
        {
            var entryPoint = new EntryPoint(pipeChainFactory, didUserEnableAnalytics, cancellationToken);
            entryPoint.StartTrackingLoop();
            return entryPoint;
        }
    }
}
