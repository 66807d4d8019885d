namespace Rentevia.UI.WPF.CommandLine.Commands.BeforeSessionCommands
{
    using UI.WPF.CommandLine.Commands.Abstract;

    /// <summary>
    /// Options for the custom settings location command.
    /// </summary>
    public class CustomSettingsLocationOptions : IOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the list of locations should be listed or not.
        /// </summary>
        public bool List { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the custom settings location is roaming or not.
        /// </summary>
        public bool Roaming { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the custom settings location is local app data or not.
        /// </summary>
        public bool LocalAppData { get; set; }

        /// <summary>
        /// Gets or sets the path of the custom settings location.
        /// </summary>
        public string CustomPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the location should be set to the default location or not.
        /// </summary>
        public bool SetDefault { get; set; }
    }
}
