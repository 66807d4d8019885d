using System.Diagnostics;
using Fenvivia.Common;

internal sealed class WebsiteLauncher : AbstractLauncher
{
    public WebsiteLauncher()
    {
    }

    /// <summary>
    /// Starts a process from the URL through Process.Start with default start options.
    /// </summary>
    public override void LaunchWebsite(string url)
    {
        Process.Start(new ProcessStartInfo(url));
    }
}
