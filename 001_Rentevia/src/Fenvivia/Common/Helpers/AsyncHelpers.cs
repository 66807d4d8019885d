using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvivia.Common.Helpers
{
    public static class AsyncHelpers
    {
        /// <summary>
        /// The default scheduler runs func on the thread pool, where no synchronization context is
        /// captured. Its awaits therefore never need the blocked calling thread in order to resume.
        /// </summary>
        private static readonly TaskFactory _myTaskFactory = new TaskFactory(CancellationToken.None,
            TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        /// <summary>
        /// Executes an async Task method which has a TResult return type synchronously
        /// </summary>
        /// <typeparam name="TResult">Return Type</typeparam>
        /// <param name="func">Task&lt;TResult&gt; method to execute</param>
        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            // Captured on the calling thread and reapplied on the pool thread, so formatting
            // inside func uses the caller's cultures.
            var cultureUi = CultureInfo.CurrentUICulture;
            var culture = CultureInfo.CurrentCulture;
            // Unwrap waits for the inner task itself. GetResult rethrows its exception directly
            // rather than as an AggregateException.
            return _myTaskFactory.StartNew(() =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = cultureUi;
                return func();
            }).Unwrap().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Executes an async Task method which has a void return value synchronously
        /// USAGE: AsyncHelpers.RunSync(() => DoAsyncStuff());
        /// </summary>
        /// <param name="func">Task method to execute</param>
        public static void RunSync(Func<Task> func)
        {
            var cultureUi = CultureInfo.CurrentUICulture;
            var culture = CultureInfo.CurrentCulture;
            _myTaskFactory.StartNew(() =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = cultureUi;
                return func();
            }).Unwrap().GetAwaiter().GetResult();
        }
    }
}
