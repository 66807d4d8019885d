namespace Rentevia.Common
{
    /// <summary>
    /// The platform this program is built for, as log messages name it.
    /// </summary>
    public static class AppPlatform
    {
        public const string PlatformName = "Windows";
    }
}
