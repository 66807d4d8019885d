/*
 * Debug command options: a debug state that may be left unset, and a persistence flag.
 */
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcPreInitCommands
{
    public class DebugOptions: IOptions
    {
        public bool? SetDebugState { get; set; }
        public bool Persistent { get; set; }
    }
}
