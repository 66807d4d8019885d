/*
 * Adds --enable and --disable lists of location indices to the list, add and remove options.
 */
using System.Collections.Generic;
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    class LocationSubOptions : ListAddRemSubOptions
    {
        private const string LocationHelpText = "Params: A comma-separated list of indicies for locations. (cannot be used with other options)";

        /// <summary>
        /// Indices stay strings split on commas, so "--enable 0,2" gives "0" and "2"; nothing here
        /// checks that they are numbers.
        /// </summary>
        [OptionList("enable", Required = false, MutuallyExclusiveSet = "MutExSet1", Separator = ',', HelpText = LocationHelpText)]
        public IList<string> Enable { get; set; }

        [OptionList("disable", Required = false, MutuallyExclusiveSet = "MutExSet1", Separator = ',', HelpText = LocationHelpText)]
        public IList<string> Disable { get; set; }
    }
}
