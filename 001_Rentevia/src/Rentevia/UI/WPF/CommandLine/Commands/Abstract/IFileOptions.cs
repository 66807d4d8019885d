using System.Collections.Generic;

namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    /// <summary>
    /// Options of a command that works on the files given as its remaining arguments.
    /// </summary>
    public interface IFileOptions : IOptions
    {
        IList<string> Files { get; }

        bool Base64Encoded { get; set; }

        bool Physical { get; set; }
    }
}
