using System.Threading;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// While the drive is unmounted, the thread pool is given one thread more, so the driver's
    /// last callbacks still find a thread while the unmount waits for them; the next mount takes
    /// that thread back.
    /// </summary>
    public static class SingleYieldHandler
    {
        private static readonly object Lock = new object();
        private static int _yields;

        public static void AddSingleYieldFromThreadPool()
        {
            lock (Lock)
            {
                ThreadPool.GetMinThreads(out var workerThreads, out var completionPortThreads);
                ThreadPool.SetMinThreads(workerThreads + 1, completionPortThreads);
                _yields++;
            }
        }

        public static void ConsumeFirstYield()
        {
            lock (Lock)
            {
                if (_yields == 0)
                {
                    return;
                }

                ThreadPool.GetMinThreads(out var workerThreads, out var completionPortThreads);
                ThreadPool.SetMinThreads(workerThreads - 1, completionPortThreads);
                _yields--;
            }
        }
    }
}
