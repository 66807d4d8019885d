namespace Fenvivia.Common
{
    /// <summary>
    /// Platform hook behind Launcher: opens a web address with the program the system has for it.
    /// </summary>
    public abstract class AbstractLauncher
    {
        public abstract void LaunchWebsite(string url);
    }
}
