/*
 * Adds a destination path and a name-for-file switch, shared by the encrypt and decrypt verbs
 * through inheritance.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    abstract class EncDecSubOptions : FilesSubOptions
    {
        [Option("destination", Required = false)]
        public string TargetPath { get; set; }

        [Option("name-for-file", Required = false)]
        public bool NameForFile { get; set; }
    }
}
