/*
 * Stops forwarding after the chain reports TryAgainLater and resumes after a wait that doubles
 * each time. The constructor's handler sits on the chain's final receiver. On TryAgainLater it
 * closes sending and starts a timed task; any other status reopens sending and resets the delay to
 * 2 seconds. Items received while sending is closed are dropped, not queued.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics.Pipe
{
    public class ExponentialBackoff<T> : AbstractMiddleWare<T, T>
    {
        private int _delayInSeconds;
        /// <summary>
        /// 2 to the 7th power, a cap of 128 seconds.
        /// </summary>
        private int _maxDelay = (int) Math.Pow(2, 7);
        private bool _isOkToSend = true;
        private CancellationToken _cancellationToken;

        public ExponentialBackoff(IReceiver<T> nextReceiver, CancellationToken cancellationToken) : base(nextReceiver)
        {
            DelayInSeconds = 2;
            DataProcessedEventHandler += (a, b) =>
            {
                if (b.StatusCode == AnalyticsStatusCode.TryAgainLater)
                {
                    // The clamp runs before each wait, so waits go 2, 4, 8, 16, 32, 64, 128 and
                    // then stay at 128. Each doubled value above 128 is cut back on the next
                    // failure.
                    if (DelayInSeconds >= MaxDelay) DelayInSeconds = MaxDelay;
                    _isOkToSend = false;
                    // StartNew with an already cancelled token does not run ExecCounter, so
                    // sending stays closed.
                    Task.Factory.StartNew(ExecCounter, _cancellationToken);
                }
                else
                {
                    _isOkToSend = true;
                    DelayInSeconds = 2;
                }
            };
            _cancellationToken = cancellationToken;
        }

        public int DelayInSeconds
        {
            get => _delayInSeconds;
            set => _delayInSeconds = value;
        }

        public int MaxDelay
        {
            get => _maxDelay;
            set => _maxDelay = value;
        }

        public override void Receive(T obj)
        {
            if (!_isOkToSend) return;
            Forward(obj);
        }

        private void ExecCounter()
        {
            Log.Analytics.Info($"Error on request. Try again after {DelayInSeconds} second(s)", null);
            // The wait ends early if the cancellation token fires.
            WaitHandle.WaitAny(new[] {_cancellationToken.WaitHandle}, TimeSpan.FromSeconds(DelayInSeconds));
            _isOkToSend = true;
            // Doubling happens after the wait, so the next TryAgainLater waits twice as long
            // unless another status reset the delay first.
            DelayInSeconds *= 2;
        }
    }
}
