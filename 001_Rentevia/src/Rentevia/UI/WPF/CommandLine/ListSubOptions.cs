/*
 * Adds a -l/--list switch in MutExSet1 to the login options, for verbs that offer a list action.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    abstract class ListSubOptions : LoginSubOptions
    {
        [Option('l', "list", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
        public bool List { get; set; }
    }
}
