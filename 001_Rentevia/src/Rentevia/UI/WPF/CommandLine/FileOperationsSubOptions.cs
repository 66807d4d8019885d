/*
 * Options for the copy/move sub-command: --from takes a comma-separated source list and --to the
 * destination, both expected Base64-encoded by the handler.
 */
using System.Collections.Generic;

using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    class FileOperationsSubOptions : AbstractSubOptions
    {
        [Option("copy", Required = false)]
        public bool Copy { get; set; }

        [Option("move", Required = false)]
        public bool Move { get; set; }

        [OptionList("from", Separator = ',', Required = false)]
        public IList<string> From { get; set; }

        [Option("to", Required = false)]
        public string To { get; set; }
    }
}
