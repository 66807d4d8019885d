using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views.Interfaces
{
    /// <summary>
    /// A window or page the navigation shows and leaves.
    /// </summary>
    public interface INavigationReciever
    {
        void Show(SecNavigationEventArgs args);

        void OnNavigatedFrom();
    }
}
