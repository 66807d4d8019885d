/*
 * The options object for the location command; LocationSettingsCommand lists locations only when
 * List is true.
 */
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class LocationOptions : IListableOptions
    {
        public LocationOptions()
        {
        }

        public bool List { get; set; }
    }
}
