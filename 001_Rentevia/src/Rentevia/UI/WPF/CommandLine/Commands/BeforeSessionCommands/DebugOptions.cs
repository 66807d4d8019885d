namespace Rentevia.UI.WPF.CommandLine.Commands.BeforeSessionCommands
{
    using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

    /// <summary>
    /// Options for the debug command.
    /// </summary>
    public class DebugOptions : SharedDebugOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether to make the debug options persistent or not.
        /// </summary>
        public bool Persistent { get; set; }

        /// <summary>
        /// Gets or sets the log tags that should be included as string.
        /// </summary>
        public string IncludeLogTagString { get; set; }

        /// <summary>
        /// Gets or sets the log tags that should be excluded as string.
        /// </summary>
        public string ExcludeLogTagString { get; set; }

        /// <summary>
        /// Gets or sets the verbosity of the debug output.
        /// </summary>
        public string Verbosity { get; set; }
    }
}
