/*
 * Adds -a/--add and -r/--remove value lists to the login options; both sit in MutExSet1, so they
 * are not meant to be combined.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    abstract class AddRemSubOptions : LoginSubOptions
    {
        [OptionArray('a', "add", MutuallyExclusiveSet = "MutExSet1", Required = false, HelpText = "(cannot be used with other options)")]
        public string[] Add { get; set; }

        [Option('r', "remove", MutuallyExclusiveSet = "MutExSet1", Required = false, HelpText = "(cannot be used with other options)")]
        public string[] Remove { get; set; }
    }
}
