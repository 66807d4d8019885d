/*
 * Settings for the decrypt command: SuppressDialog and NameForFile are set by its -s and -n
 * options, Files is a get-only list filled in place, and every flag starts false.
 */
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using System.Collections.Generic;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class DecryptOptions : IFileOptions
    {
        public bool SuppressDialog { get; set; } = false;

        public bool NameForFile { get; set; } = false;

        public IList<string> Files { get; } = new List<string>();

        public bool Base64Encoded { get; set; } = false;

        public bool Physical { get; set; } = false;
    }
}
