namespace Rentevia.UI.WPF.CommandLine.Commands.BeforeSessionCommands
{
    using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

    /// <summary>
    /// Options for the help command.
    /// </summary>
    public class HelpOptions : IOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether to show all commands or only commands after session unlock.
        /// </summary>
        public bool All { get; set; }
    }
}
