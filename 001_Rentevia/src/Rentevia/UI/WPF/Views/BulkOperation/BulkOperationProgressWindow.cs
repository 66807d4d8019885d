using System;
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// A window that runs a bulk operation as soon as it shows, with its progress, errors and
    /// result (the bulk operation view).
    /// </summary>
    public class BulkOperationProgressWindow<T> : BaseWindow where T : StorageEntryInfoWithRootItem
    {
        private readonly BulkOperationViewModel<T> _viewModel;

        public BulkOperationProgressWindow(BulkOperationViewModel<T> viewModel)
        {
            _viewModel = viewModel;
            Width = 480;
            SizeToContent = SizeToContent.Height;
            Title = viewModel.Title;

            var view = new BulkOperationView { DataContext = viewModel };
            view.RequestClose += (sender, args) => Close(CloseBehavior.CloseWindow);
            Content = view;

            Loaded += (sender, args) => _viewModel.StartCommand.Execute(null);
        }

        /// <summary>
        /// Closing the window while the operation runs cancels it.
        /// </summary>
        protected override void OnClosingWindow(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            if (_viewModel.IsRunning)
            {
                _viewModel.CancelCommand.Execute(null);
            }

            base.OnClosingWindow(sender, cancelEventArgs);
        }
    }

    /// <summary>
    /// Resolves the names that hide other items (health, resolve conflicts).
    /// </summary>
    public class ConflictResolutionProgressWindow : BulkOperationProgressWindow<StorageEntryInfoWithRootItemAndConflictInfo>
    {
        public ConflictResolutionProgressWindow(Fenvivia.Common.Storage.BulkOperation.ChainedBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>> operation)
            : base(new BulkOperationViewModel<StorageEntryInfoWithRootItemAndConflictInfo>(operation))
        {
        }
    }

    /// <summary>
    /// Repairs the format of older encrypted files (health, repair file format).
    /// </summary>
    public class RepairProgressWindow : BulkOperationProgressWindow<StorageEntryInfoWithRootItem>
    {
        public RepairProgressWindow(Fenvivia.Common.Storage.BulkOperation.AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>> operation)
            : base(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation))
        {
        }
    }

    /// <summary>
    /// Runs any bulk operation with the item that stands for all in its title.
    /// </summary>
    public class BulkOperationWindow
    {
        public void Show<T>(Fenvivia.Common.Storage.BulkOperation.AbstractBulkOperation<T, FilesystemBulkOperationErrorArgs<T>> operation, string representativeVirtualPath) where T : StorageEntryInfoWithRootItem
        {
            new BulkOperationProgressWindow<T>(new BulkOperationViewModel<T>(operation, representativeVirtualPath)).Show();
        }
    }
}
