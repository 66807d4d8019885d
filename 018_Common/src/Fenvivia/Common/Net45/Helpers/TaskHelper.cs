using System;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvivia.Common.Net45.Helpers
{
    /// <summary>
    /// Runs a blocking call on its own task, so a call that hangs (an unreachable share, a file the
    /// system holds) can be given up after a time.
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>
        /// Waits at most timeoutMs milliseconds (0: no limit) and then cancels the token and throws
        /// OperationCanceledException; the call's own exception is thrown as it is.
        /// </summary>
        public static T ExecuteOnNewTask<T>(int timeoutMs, Func<CancellationToken, T> func)
        {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                var task = Task.Factory.StartNew(() => func(cancellationTokenSource.Token), cancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                if (Task.WaitAny(new Task[] { task }, timeoutMs > 0 ? timeoutMs : Timeout.Infinite) < 0)
                {
                    cancellationTokenSource.Cancel();
                    throw new OperationCanceledException($"The operation did not end within {timeoutMs} ms.", cancellationTokenSource.Token);
                }

                return task.GetAwaiter().GetResult();
            }
        }
    }
}
