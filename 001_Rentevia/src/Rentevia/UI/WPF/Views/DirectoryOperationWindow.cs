using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Storage.DirectoryOperations;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// A window that runs an operation on a folder's item names and shows its progress.
    /// </summary>
    public class DirectoryOperationWindow : BaseWindow
    {
        public void Show(AbstractDirectoryOperation operation, string operationName)
        {
            var viewModel = new DirectoryOperationViewModel(operation, operationName);
            var page = new DirectoryOperationPage { DataContext = viewModel };
            IDirectoryOperationPage pageButtons = page;

            var cancelButton = new Button { Content = Assets.Strings.SecStrings.LAB_Cancel, Command = viewModel.CancelCommand, HorizontalAlignment = HorizontalAlignment.Right };
            cancelButton.Visibility = pageButtons.IsCancelVisible() ? Visibility.Visible : Visibility.Collapsed;
            var content = new StackPanel();
            content.Children.Add(page);
            content.Children.Add(cancelButton);

            Width = 480;
            SizeToContent = SizeToContent.Height;
            Title = viewModel.Title;
            DataContext = viewModel;
            Content = content;

            // The window closes once the operation has ended.
            viewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(DirectoryOperationViewModel.Result) && viewModel.Result != null)
                {
                    Close(CloseBehavior.CloseWindow);
                }
            };
            Loaded += (sender, args) => viewModel.StartCommand.Execute(null);
            Show();
        }
    }
}
