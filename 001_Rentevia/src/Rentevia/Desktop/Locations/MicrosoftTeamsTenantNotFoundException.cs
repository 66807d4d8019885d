/*
 * Signals that no Teams tenant matches a path, and appends that path to the message.
 */
namespace Rentevia.Desktop.Locations
{
    public class MicrosoftTeamsTenantNotFoundException : MicrosoftTeamsException
    {
        public MicrosoftTeamsTenantNotFoundException(string path) : base("No Microsoft Teams tenant is matching the path: " + path) { }
    }
}
