using Rentevia.UI.WPF.BCApp.Navigation;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The user interface's services.
    /// </summary>
    public static partial class ServicesHolder
    {
        public static DesktopNavigationService NavigationService { get; private set; }

        static partial void InitializeUserInterface()
        {
            NavigationService = new DesktopNavigationService();
        }
    }
}
