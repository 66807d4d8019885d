/*
 * Runs a delegate on a new STA thread and blocks the caller until it finishes or the timeout
 * passes. An exception from the delegate is captured and rethrown on the caller with its original
 * stack trace. This check comes before the timeout check. On timeout a TimeoutException is thrown
 * and the thread is left running. The Action overload wraps the action to return true.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Rentevia.Common.Net45.Threading
{
    public static class ThreadHelper
    {
        public static void RunBlockingOnSTAThread(Action action, int? millisecondsTimeout = default(int?))
        {
            RunBlockingOnSTAThread(() => { action(); return true; }, millisecondsTimeout);
        }

        public static TValue RunBlockingOnSTAThread<TValue>(Func<TValue> func, int? millisecondsTimeout = default(int?))
        {
            var value = default(TValue);
            ExceptionDispatchInfo exceptionInfo = null;

            var thread = new Thread(() =>
            {
                try
                {
                    value = func();
                }
                catch (Exception e)
                {
                    exceptionInfo = ExceptionDispatchInfo.Capture(e);
                }
            });
            thread.Name = "RunBlockingOnSTAThread";
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            var success = true;
            if (millisecondsTimeout.HasValue)
            {
                // Join returns false when the thread is still alive after the timeout; it is not
                // stopped.
                success = thread.Join(millisecondsTimeout.Value);
            }
            else
            {
                thread.Join();
            }

            if (exceptionInfo != null)
            {
                exceptionInfo.Throw();
            }

            if (!success)
            {
                throw new TimeoutException("Failed to execute STA thread.");
            }

            return value;
        }
    }
}
