using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using ManyConsole.Internal;
using Mono.Options;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    /// <summary>
    /// Option values for the encrypt command.
    /// </summary>
    public class EncryptOptions : IFileOptions
    {
        /// <summary>
        /// Don't show a success dialog, when the file was encrypted
        /// </summary>
        public bool SuppressDialog { get; set; }

        /// <summary>
        /// Unlike the decrypt options, this list has a setter and can be replaced.
        /// </summary>
        public IList<string> Files { get; set; } = new List<string>();
        public bool NameForFile { get; set; }
        public bool Base64Encoded { get; set; }
        public bool Physical { get; set; }
    }
}
