using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// This class should be the baseclass for all sub (verb) options
    /// </summary>
    public abstract class AbstractSubOptions : AbstractOptions, ISubOptions
    {
        /// <summary>
        /// Base for every verb's options so verb handlers can accept them through ISubOptions.
        /// </summary>
        protected AbstractSubOptions()
        {
        }
    }
}
