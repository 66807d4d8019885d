/*
 * Adds a comma-separated --files list and two flags that PermissionOptionsHandler reads: -b marks
 * a path as Base64 UTF-8, and --physical maps it to a drive path.
 */
using System.Collections.Generic;
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    abstract class FilesSubOptions : LoginSubOptions
    {
        [OptionList("files", Required = false, Separator = ',', HelpText = "a comma separated list of files.")]
        public IList<string> Files { get; set; }

        [Option('b', "base64-encoded", Required = false)]
        public bool Base64Encoded { get; set; }

        [Option("physical", Required = false)]
        public bool Physical { get; set; }
    }
}
