/*
 * Controls forwarding based on the final stage's results. A TryAgainLater result closes the gate
 * and starts a background wait of DelayInSeconds; afterwards forwarding reopens and the delay
 * doubles. Any other result reopens at once and resets the delay to 2. Items received while the
 * gate is closed are dropped at this stage.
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
        private readonly CancellationToken _cancellationToken;
        private bool _allowedToForward = true;

        public ExponentialBackoff(IReceiver<T> nextReceiver, CancellationToken cancellationToken) : base(nextReceiver)
        {
            DelayInSeconds = 2;
            DataProcessedEventHandler += HandleDataProcessedEvent;
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// 2 to the 7th, so at most 128 seconds per wait.
        /// </summary>
        public int MaxDelay { get; set; } = (int) Math.Pow(2, 7);

		public int DelayInSeconds { get; set; }

        private void HandleDataProcessedEvent(object sender, DataProcessedEventArgs args)
        {
            if (args.StatusCode == AnalyticsStatusCode.TryAgainLater)
            {
                // The clamp runs before waiting, so waits go 2, 4, … 64, 128, 128; doubling after
                // a 128-second wait stores 256, which the next TryAgainLater clamps back.
                if (DelayInSeconds >= MaxDelay)
                {
                    DelayInSeconds = MaxDelay;
                }
                _allowedToForward = false;
                Task.Factory.StartNew(() =>
                {
                    Log.Analytics.Info($"ExponentialBackoff - Waiting {DelayInSeconds} seconds before trying again");
                    // The wait watches the cancellation handle with a timeout, so cancellation
                    // ends it early, and the gate still reopens afterwards.
                    WaitHandle.WaitAny(new[] { _cancellationToken.WaitHandle }, TimeSpan.FromSeconds(DelayInSeconds));
                    _allowedToForward = true;
                    DelayInSeconds *= 2;
                }, _cancellationToken);
            } 
            else
            {
                _allowedToForward = true;
                DelayInSeconds = 2;
            }
        }

        public override void Receive(T obj)
        {
            if (!_allowedToForward)
            {
                return;
            }
            Forward(obj);
        }
    }
}
