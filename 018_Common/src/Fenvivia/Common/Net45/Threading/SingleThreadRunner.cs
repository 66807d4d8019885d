using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvivia.Common.Net45.Threading
{
    /// <summary>
    /// Runs each piece of work on one thread of its own, in turn, and waits for it: the caller
    /// gets the work's own exception. Work started on that thread runs at once; tasks the work
    /// starts go to the default scheduler, not to this thread.
    /// </summary>
    public class SingleThreadRunner
    {
        private readonly SingleThreadedTaskScheduler _scheduler;
        private readonly ThreadPriority _priority;
        private Thread _thread;

        public SingleThreadRunner(string name, ThreadPriority priority)
        {
            _scheduler = new SingleThreadedTaskScheduler(name);
            _priority = priority;
        }

        public void Run(Action action)
        {
            if (Thread.CurrentThread == _thread)
            {
                action();
                return;
            }

            var task = Task.Factory.StartNew(() =>
            {
                _thread = Thread.CurrentThread;
                _thread.Priority = _priority;
                action();
            }, CancellationToken.None, TaskCreationOptions.HideScheduler, _scheduler);

            try
            {
                task.Wait();
            }
            catch (AggregateException e) when (e.InnerExceptions.Count == 1)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
