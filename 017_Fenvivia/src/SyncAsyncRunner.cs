/*
 * Runs an async delegate to completion on the calling thread by installing a private single-thread
 * SynchronizationContext. The delegate is posted to that context's queue and the caller then pumps
 * the queue. Awaits inside the delegate resume through the same queue, because this context is
 * current when they capture it. Afterwards the caller's previous context is put back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fenvivia.Common.Helpers;

internal sealed partial class SyncAsyncRunner : AbstractAsyncHelpers
{
    /// <summary>
    /// Execute's an async Task method which has a void return value synchronously
    /// </summary>
    /// <param name="task">Task method to execute</param>
    public override void RunSync(Func<Task> task)
    {
        var oldContext = SynchronizationContext.Current;
        var synch = new MessagePumpContext();
        SynchronizationContext.SetSynchronizationContext(synch);

        // The finally calls EndMessageLoop whether the task completes or throws, and the catch
        // hands the exception to the context before rethrowing.
        synch.Post(async _ =>
        {
            try
            {
                await task();
            }
            catch (Exception e)
            {
                synch.SetException(e);
                throw;
            }
            finally
            {
                synch.EndMessageLoop();
            }
        }, null);

        synch.BeginMessageLoop();

        SynchronizationContext.SetSynchronizationContext(oldContext);
    }

    /// <summary>
    /// Execute's an async Task method which has a T return type synchronously
    /// </summary>
    /// <typeparam name="T">Return Type</typeparam>
    /// <param name="task">Task<T> method to execute</param>
    public override T RunSync<T>(Func<Task<T>> task)
    {
        var oldContext = SynchronizationContext.Current;
        var synch = new MessagePumpContext();
        SynchronizationContext.SetSynchronizationContext(synch);
        T ret = default(T);

        synch.Post(async _ =>
        {
            try
            {
                ret = await task();
            }
            catch (Exception e)
            {
                synch.SetException(e);
                throw;
            }
            finally
            {
                synch.EndMessageLoop();
            }
        }, null);

        synch.BeginMessageLoop();

        SynchronizationContext.SetSynchronizationContext(oldContext);
        // ret keeps default(T) unless the awaited task completed and assigned it inside the posted
        // lambda.
        return ret;
    }

    private sealed partial class MessagePumpContext : SynchronizationContext
    {
        private readonly Queue<Tuple<SendOrPostCallback, object>> _queue = new Queue<Tuple<SendOrPostCallback, object>>();
        private readonly AutoResetEvent _workerEvent = new AutoResetEvent(false);
        private bool _done;
        private Exception _exception;

        public override void Send(SendOrPostCallback d, object state)
        {
            throw new NotSupportedException("We cannot send to our same thread");
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // The lock guards the queue against posts from other threads, such as continuations of
            // awaited work. The event is set afterwards to wake the pump.
            lock (_queue)
            {
                _queue.Enqueue(Tuple.Create(d, state));
            }
            _workerEvent.Set();
        }

        public override SynchronizationContext CreateCopy()
        {
            // Returning this instead of a copy keeps every captured context pointing at the same
            // queue.
            return this;
        }
    }
}
