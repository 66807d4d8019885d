using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using ManyConsole.Internal;
using Mono.Options;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    /// <summary>
    /// Option values for the decrypt command; Files starts empty and is filled in place.
    /// </summary>
    public class DecryptOptions : IFileOptions
    {
        /// <summary>
        /// Don't show a success dialog, when the file was decrypted
        /// </summary>
        public bool SuppressDialog { get; set; }

        /// <summary>
        /// Getter only, so callers add to this list rather than replace it.
        /// </summary>
        public IList<string> Files { get; } = new List<string>();

        public bool NameForFile { get; set; }
        public bool Base64Encoded { get; set; }
        public bool Physical { get; set; }
    }
}
