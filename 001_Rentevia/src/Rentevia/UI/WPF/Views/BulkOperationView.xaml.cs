using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Rentevia.Assets.Strings;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Progress, errors and outcome of a bulk operation: an error waits for the user's choice
    /// (retry, skip, skip all, abort); at the end the result, and the items left for later if
    /// any, are shown until the user closes the view.
    /// </summary>
    public partial class BulkOperationView : UserControl
    {
        public BulkOperationView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public event EventHandler RequestClose;

        /// <summary>
        /// The view follows the operation of the view model it is given, of either item kind the
        /// program's operations use.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Reset();
            switch (e.NewValue)
            {
                case BulkOperationViewModel<StorageEntryInfoWithRootItemAndConflictInfo> conflictViewModel:
                    Follow(conflictViewModel);
                    break;
                case BulkOperationViewModel<StorageEntryInfoWithRootItem> viewModel:
                    Follow(viewModel);
                    break;
            }
        }

        private void Follow<T>(BulkOperationViewModel<T> viewModel) where T : StorageEntryInfoWithRootItem
        {
            if (viewModel.BulkOperation == null)
            {
                return;
            }

            viewModel.BulkOperation.Error += (sender, args) => AskForErrorHandling(args);
            viewModel.BulkOperation.Finished += (sender, args) => Dispatcher.BeginInvoke(new Action(() => ShowResult(viewModel, args.Result)));
        }

        public void Reset()
        {
            ErrorDialog.Visibility = Visibility.Collapsed;
            FutureHandlingPage.Visibility = Visibility.Collapsed;
            ResultText.Text = null;
            CancelButton.Visibility = Visibility.Visible;
            OkButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs on the operation's worker, which waits until the user has chosen.
        /// </summary>
        private void AskForErrorHandling<T>(FilesystemBulkOperationErrorArgs<T> args) where T : StorageEntryInfoWithRootItem
        {
            using (var answered = new ManualResetEventSlim(false))
            {
                Dispatcher.BeginInvoke(new Action(() => ErrorDialog.ShowDialog(args, handling =>
                {
                    args.Handling = handling;
                    answered.Set();
                })));
                answered.Wait();
            }
        }

        private void ShowResult<T>(BulkOperationViewModel<T> viewModel, BulkOperationResult<T> result) where T : StorageEntryInfoWithRootItem
        {
            ResultText.Text = viewModel.BulkOperation.PresentResult(result);
            CancelButton.Visibility = Visibility.Collapsed;
            OkButton.Visibility = Visibility.Visible;

            if (result.ItemsRequiringFutureHandling != null && result.ItemsRequiringFutureHandling.Any())
            {
                IBulkOperationPage page = FutureHandlingPage;
                FutureHandlingPage.Visibility = Visibility.Visible;
                OkButton.Content = page.OkButtonText();
                OkButton.Visibility = page.IsOkVisible() ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                OkButton.Content = SecStrings.LAB_Ok;
            }
        }

        private void OkClicked(object sender, RoutedEventArgs e)
        {
            RequestClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
