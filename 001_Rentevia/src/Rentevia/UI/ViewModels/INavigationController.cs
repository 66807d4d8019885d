namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Shows the page the args name; the app object is the one controller.
    /// </summary>
    public interface INavigationController
    {
        void Navigate(object sender, SecNavigationEventArgs args);
    }
}
