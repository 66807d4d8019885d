/*
 * Location command options holding one List flag required by IListableOptions.
 */
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    public class LocationOptions : IListableOptions, IOptions
    {
        public bool List { get; set; }
    }
}
