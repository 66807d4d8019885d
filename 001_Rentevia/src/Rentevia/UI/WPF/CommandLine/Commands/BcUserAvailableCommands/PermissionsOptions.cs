/*
 * File arguments for a permissions command, with flags marking them as Base64-encoded or physical
 * paths; Files starts empty.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    public class PermissionsOptions : IFileOptions, IOptions
    {
        public bool Base64Encoded { get; set; }
        public bool Physical { get; set; }
        public IList<string> Files { get; set; } = new List<string>();
    }
}
