namespace Rentevia.UI.WPF.BCApp.Navigation
{
    /// <summary>
    /// Navigation to the targets that are not pages: quitting ends the application through the
    /// app object, which unmounts the drive first.
    /// </summary>
    public class DesktopNavigationService
    {
        public void NavigateTo(NavigationTarget target)
        {
            switch (target)
            {
                case NavigationTarget.Quit:
                    App.LegacyRenteviaApp.Exit();
                    break;
            }
        }
    }
}
