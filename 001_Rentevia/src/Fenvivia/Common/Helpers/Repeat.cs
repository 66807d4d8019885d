/*
 * Runs an action over and over on a long-running background task, sleeping the poll interval after
 * each run, until Stop cancels the token. With a 5-second interval and startImmediately false, the
 * runs start after about 5, 10 and 15 seconds, plus the time the action itself takes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvivia.Common.Helpers
{
    public class Repeat
    {
        private CancellationTokenSource _cancellationTokenSource;

        private readonly TimeSpan _pollInterval;
        public Repeat(TimeSpan pollInterval)
        {
            _pollInterval = pollInterval;
        }
        
        public Task Start(Action action, bool startImmediately = false)
        {
            return Start(cancellationToken => action(), startImmediately);
        }
        
        public Task Start(Action<CancellationToken> action, bool startImmediately = false)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            // Only the latest source is stored, so after two Start calls Stop cancels only the
            // second loop.
            _cancellationTokenSource = cancellationTokenSource;

            return Task.Factory.StartNew(() =>
            {
                if(!startImmediately)
                {
                    Thread.Sleep(_pollInterval);
                }

                // Cancellation is checked only here, so Stop takes effect after the running action
                // and the next sleep have finished; an exception from the action ends the loop and
                // faults the task.
                while (!cancellationTokenSource.Token.IsCancellationRequested)
                {
                    action(cancellationTokenSource.Token);
                    Thread.Sleep(_pollInterval);
                }
            },
            _cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public void Stop()
        {
            // The null-conditional call makes Stop before any Start do nothing.
            _cancellationTokenSource?.Cancel();
        }
    }
}
