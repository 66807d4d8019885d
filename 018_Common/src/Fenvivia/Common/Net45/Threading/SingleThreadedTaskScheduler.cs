/*
 * Runs every task queued to this scheduler on one dedicated thread, in the order added: QueueTask
 * adds to a blocking queue, and the thread's loop takes each task and executes it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Net45.Threading
{
    public class SingleThreadedTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> tasks;
        private bool disposed = false;

        public SingleThreadedTaskScheduler(string name)
        {
            tasks = new BlockingCollection<Task>();
            // As a background thread, it does not keep the process alive.
            var thread = new Thread(Run) { Name = name, IsBackground = true };
            thread.Start();
        }

        private void Run()
        {
            while (!disposed)
            {
                // Blocks until a task is queued.
                var task = tasks.Take();
                TryExecuteTask(task);
            }
        }

        protected override void QueueTask(Task task)
        {
            lock (tasks)
            {
                tasks.Add(task);
            }
        }

        [NotNull]
        protected override IEnumerable<Task> GetScheduledTasks()
        {
            lock (tasks)
            {
                return tasks;
            }
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Refusing inline execution keeps all tasks on the scheduler's thread.
            return false;
        }

        public void Dispose()
        {
            // The loop sees this flag only after its pending Take returns and that task runs.
            disposed = true;
        }
    }
}
