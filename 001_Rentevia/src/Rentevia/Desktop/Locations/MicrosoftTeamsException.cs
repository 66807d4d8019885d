using System;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// A Teams location could not be resolved to its tenant or channel.
    /// </summary>
    public class MicrosoftTeamsException : Exception
    {
        public MicrosoftTeamsException(string message) : base(message) { }
    }

    public class MicrosoftTeamsChannelNotFoundException : MicrosoftTeamsException
    {
        /// <summary>
        /// Message carries the unmatched path.
        /// </summary>
        public MicrosoftTeamsChannelNotFoundException(string path) : base("No Microsoft Teams channel is matching the path: " + path) { }
    }
}
