/*
 * Shows an indeterminate wait as dots. StartAsync launches a background task that pauses one
 * second and then writes a '.' every 500 ms until Stop signals the AutoResetEvent. Stop writes the
 * closing newline at once, without waiting for the task.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Rentevia.UI.WPF.CommandLine
{
    public class IndeterminateProgress
    {
        private readonly TextWriter console;
        private readonly AutoResetEvent currentProcessFinished;
        /// <summary>
        /// The background task sets this while it runs, and StartAsync returns early while it is
        /// true.
        /// </summary>
        private volatile bool isIndeterminateProgressRunning;

        public IndeterminateProgress(TextWriter console = null)
        {
            this.console = console ?? System.Console.Out;
            this.currentProcessFinished = new AutoResetEvent(false);
        }

        public void StartAsync()
        {
            if (this.isIndeterminateProgressRunning)
            {
                return;
            }

            Task.Factory.StartNew(this.PerformIndeterminateProgress);
        }

        public void Stop()
        {
            // The event stays signalled until a wait consumes it. A Stop during the initial
            // one-second pause therefore still ends the loop at its first wait, with no dots
            // written.
            this.currentProcessFinished.Set();
            this.console.WriteLine();
        }

        private void PerformIndeterminateProgress()
        {
            this.isIndeterminateProgressRunning = true;

            // wait one second until showing the dots animation
            Thread.Sleep(TimeSpan.FromSeconds(1));
            // WaitOne returns true once Stop has set the event; each 500 ms timeout without a
            // signal prints one more dot.
            while (!this.currentProcessFinished.WaitOne(TimeSpan.FromMilliseconds(500)))
            {
                this.console.Write(".");
            }

            this.isIndeterminateProgressRunning = false;
        }
    }
}
