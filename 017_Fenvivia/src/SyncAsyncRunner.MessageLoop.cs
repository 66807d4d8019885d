using System;
using System.Runtime.ExceptionServices;
using System.Threading;

internal sealed partial class SyncAsyncRunner
{
    private sealed partial class MessagePumpContext
    {
        /// <summary>
        /// Kept for the loop, which throws it after the callback that failed, as it is (callers
        /// such as HttpClient tell failures apart by their type).
        /// </summary>
        public void SetException(Exception exception)
        {
            _exception = exception;
        }

        /// <summary>
        /// Queued like any callback, so everything posted before it still runs.
        /// </summary>
        public void EndMessageLoop()
        {
            Post(_ => _done = true, null);
        }

        /// <summary>
        /// Runs the queued callbacks on the calling thread until EndMessageLoop's callback has run;
        /// waits for the worker event while the queue is empty.
        /// </summary>
        public void BeginMessageLoop()
        {
            while (!_done)
            {
                Tuple<SendOrPostCallback, object> callback = null;
                lock (_queue)
                {
                    if (_queue.Count > 0)
                    {
                        callback = _queue.Dequeue();
                    }
                }

                if (callback == null)
                {
                    _workerEvent.WaitOne();
                    continue;
                }

                callback.Item1(callback.Item2);
                if (_exception != null)
                {
                    ExceptionDispatchInfo.Capture(_exception).Throw();
                }
            }
        }
    }
}
