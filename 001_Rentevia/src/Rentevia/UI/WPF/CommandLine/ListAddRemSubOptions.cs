/*
 * Adds the same -l/--list switch in MutExSet1 alongside the inherited add and remove options.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    abstract class ListAddRemSubOptions : AddRemSubOptions
    {
        [Option('l', "list", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
        public bool List { get; set; }
    }
}
