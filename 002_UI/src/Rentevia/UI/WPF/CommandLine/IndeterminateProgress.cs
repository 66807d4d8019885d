/*
 * A console progress indicator. After a one-second delay, a background task writes a dot every 500
 * ms until Stop sets the event. The disposable subclass starts on construction and stops on
 * Dispose, so it fits a using block.
 */
using System;
using System.IO;
using System.Threading;

namespace Rentevia.UI.WPF.CommandLine
{
    public class IndeterminateProgress
    {
        private readonly TextWriter _console;
        private readonly AutoResetEvent _semaphore;
        private volatile bool _running;

        public IndeterminateProgress(TextWriter console = null)
        {
            _console = console ?? Console.Out;
            _semaphore = new AutoResetEvent(initialState: false);
        }

        public void StartAsync()
        {
            if (_running)
                return;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                _running = true;
                Thread.Sleep(TimeSpan.FromSeconds(1));
                // WaitOne returns true once Stop sets the event, which ends the loop.
                // AutoResetEvent then resets itself for the next run. If Stop comes within the
                // first second, the first wait returns at once and no dot is written.
                while (!_semaphore.WaitOne(TimeSpan.FromMilliseconds(500)))
                {
                    _console.Write(".");
                }
                _running = false;
            });
        }

        public void Stop()
        {
            // Writes the line break immediately without waiting for the background task to finish.
            _semaphore.Set();
            _console.WriteLine();
        }
    }

    public class IndeterminateDisposableProgress : IndeterminateProgress, IDisposable
    {
        public IndeterminateDisposableProgress(TextWriter console = null) : base(console)
        {
            StartAsync();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
