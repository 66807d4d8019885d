namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The desktop's services: the listener that has the locations refreshed when a drive comes or
    /// goes (the location manager itself is created by the LocationService).
    /// </summary>
    public static partial class ServicesHolder
    {
        static partial void InitializeDesktop()
        {
            DeviceChangeListener.EnsureInstance();
        }
    }
}
