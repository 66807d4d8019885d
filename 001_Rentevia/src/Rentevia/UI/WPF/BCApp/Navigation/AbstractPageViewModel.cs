using Rentevia.UI.WPF.BCApp.Pages;

namespace Rentevia.UI.WPF.BCApp.Navigation
{
    /// <summary>
    /// Base of the view models of the pages that a window shows for a navigation; the page passes
    /// the navigation's arguments on through OnNavigatedTo.
    /// </summary>
    public abstract class AbstractPageViewModel : AbstractDisposableViewModel
    {
    }
}
