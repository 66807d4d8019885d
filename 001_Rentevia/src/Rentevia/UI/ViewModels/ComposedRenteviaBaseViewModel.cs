using System.Collections.Generic;
using System.Linq;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Base of a window's view model that is made of the view models of its pages (its properties
    /// of a BaseViewModel type): navigation reaches every page, and their success and failure
    /// reports are raised as the window's own.
    /// </summary>
    public abstract class ComposedRenteviaBaseViewModel : RenteviaBaseViewModel
    {
        private IEnumerable<BaseViewModel> ComposedViewModels =>
            GetType().GetProperties()
                .Where(property => typeof(BaseViewModel).IsAssignableFrom(property.PropertyType))
                .Select(property => property.GetValue(this) as BaseViewModel)
                .Where(viewModel => viewModel != null);

        /// <summary>
        /// Called once the page view models are created.
        /// </summary>
        protected void RegisterOperationHandler()
        {
            foreach (var viewModel in ComposedViewModels)
            {
                viewModel.OperationFailed += (sender, args) => OnOperationFailed(args);
                viewModel.OperationSucceeded += (sender, args) => OnOperationSucceeded(args);
            }
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            foreach (var viewModel in ComposedViewModels)
            {
                viewModel.OnNavigatedTo(args);
            }
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();

            foreach (var viewModel in ComposedViewModels)
            {
                viewModel.OnNavigatedFrom();
            }
        }
    }
}
