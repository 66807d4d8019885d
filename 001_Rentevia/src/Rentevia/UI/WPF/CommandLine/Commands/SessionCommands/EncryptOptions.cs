/*
 * Settings for the encrypt command: NameForFile and SuppressDialog are set by its -n and -s
 * options, Files has a setter unlike in DecryptOptions, and every flag starts false.
 */
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using System.Collections.Generic;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class EncryptOptions : IFileOptions
    {
        public bool NameForFile { get; set; } = false;

        public bool SuppressDialog { get; set; } = false;

        public IList<string> Files { get; set; } = new List<string>();

        public bool Base64Encoded { get; set; } = false;

        public bool Physical { get; set; } = false;
    }
}
