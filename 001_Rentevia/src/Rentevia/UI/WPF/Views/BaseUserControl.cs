using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views.Interfaces;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// base user control class used to ease wpf construction
    /// </summary>
    public class BaseUserControl : UserControl, INavigationReciever
    {
        /// <summary>
        /// constructor
        /// </summary>
        public BaseUserControl()
        {
        }

        /// <summary>
        /// <see cref="INavigationReciever.Show"/>
        /// </summary>
        public virtual void Show(SecNavigationEventArgs args)
        {
            // Controls whose DataContext is not a BaseViewModel get no navigation callback.
            var vm = this.DataContext as BaseViewModel;
            if(vm != null)
            {
                vm.OnNavigatedTo(args);
            }
        }

        /// <summary>
        /// <see cref="INavigationReciever.OnNavigatedFrom"/>
        /// </summary>
        public virtual void OnNavigatedFrom()
        {
            // Mirrors Show: without a BaseViewModel DataContext, nothing is notified.
            var vm = this.DataContext as BaseViewModel;
            if (vm != null)
            {
                vm.OnNavigatedFrom();
            }
        }
    }
}
