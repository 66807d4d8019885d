/*
 * Creating an instance starts the dot animation, and disposing it stops the animation and ends the
 * line, so a using block can bracket a wait.
 */
using System;
using System.IO;

namespace Rentevia.UI.WPF.CommandLine
{
    public class IndeterminateDisposableProgress : IndeterminateProgress, IDisposable
    {
        public IndeterminateDisposableProgress(TextWriter console = null)
            : base(console)
        {
            this.StartAsync();
        }

        public void Dispose()
        {
            this.Stop();
        }
    }
}
