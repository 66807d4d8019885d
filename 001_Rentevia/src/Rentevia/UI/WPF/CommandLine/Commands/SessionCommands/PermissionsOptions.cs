/*
 * Carries the file arguments of the permissions command, with flags saying whether they are
 * Base64-encoded or physical paths.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class PermissionsOptions : IFileOptions
    {
        public bool Base64Encoded { get; set; }
        public bool Physical { get; set; }
        public IList<string> Files { get; set; } = new List<string>();
    }
}
