using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcPreInitCommands
{
    /// <summary>
    /// Debug mode: the program's log (see <see cref="DebugOptions"/>).
    /// </summary>
    public class DebugCommand
    {
        /// <summary>
        /// Switches the log on or off for the rest of the process and tells the console.
        /// </summary>
        public static Task ToggleDebugAsync(bool enable, TextWriter console, CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                Log.Enabled = enable;
                console.WriteLine(enable ? "Debug mode enabled." : "Debug mode disabled.");
            }, cancellationToken);
        }
    }
}
