using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.Assets.Strings;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Runs a bulk operation (encrypt, decrypt, repair, resolve conflicts, change permissions) and
    /// shows its progress and result; the views and the console handlers follow its properties
    /// and the operation's own error and finished events.
    /// </summary>
    public class BulkOperationViewModel<T> : BaseViewModel where T : StorageEntryInfoWithRootItem
    {
        private string _title;
        private bool _isPreparing;
        private bool _isRunning;
        private long _progressValue;
        private long _progressTotal;
        private string _progressText;
        private string _progressDescription;
        private BulkOperationResult<T> _result;

        public BulkOperationViewModel()
        {
        }

        public BulkOperationViewModel(AbstractBulkOperation<T, FilesystemBulkOperationErrorArgs<T>> bulkOperation, string representativeVirtualPath = null)
        {
            BulkOperation = bulkOperation;
            RepresentativeVirtualPath = representativeVirtualPath;
            Title = string.Format(bulkOperation.UIOptions?.ProgressDescription ?? "{0}", Fenvivia.Common.IO.Path.GetFileName(representativeVirtualPath ?? string.Empty));
            ProgressDescription = SecStrings.BUSY_Preparing;

            StartCommand = CreateRelayCommand(Start, () => !IsRunning);
            CancelCommand = CreateRelayCommand(() => BulkOperation.Cancel());
        }

        public AbstractBulkOperation<T, FilesystemBulkOperationErrorArgs<T>> BulkOperation { get; }

        public string RepresentativeVirtualPath { get; }

        public RelayCommand StartCommand { get; }

        public RelayCommand CancelCommand { get; }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public bool IsPreparing
        {
            get { return _isPreparing; }
            set { Set(() => IsPreparing, ref _isPreparing, value); }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set { Set(() => IsRunning, ref _isRunning, value); }
        }

        public long ProgressValue
        {
            get { return _progressValue; }
            set { Set(() => ProgressValue, ref _progressValue, value); }
        }

        public long ProgressTotal
        {
            get { return _progressTotal; }
            set { Set(() => ProgressTotal, ref _progressTotal, value); }
        }

        public string ProgressText
        {
            get { return _progressText; }
            set { Set(() => ProgressText, ref _progressText, value); }
        }

        public string ProgressDescription
        {
            get { return _progressDescription; }
            set { Set(() => ProgressDescription, ref _progressDescription, value); }
        }

        public BulkOperationResult<T> Result
        {
            get { return _result; }
            set { Set(() => Result, ref _result, value); }
        }

        /// <summary>
        /// Runs the operation on a worker; the result arrives when it ends, also canceled.
        /// </summary>
        private async void Start()
        {
            IsRunning = true;
            IsPreparing = true;
            var progress = new Progress<BulkOperationProgress<T>>(OnProgress);
            try
            {
                Result = await Task.Run(() => BulkOperation.Run(progress));
            }
            finally
            {
                IsRunning = false;
                IsPreparing = false;
            }
        }

        private void OnProgress(BulkOperationProgress<T> progress)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsPreparing = progress.Phase == BulkOperationPhase.Preparing;
                ProgressValue = progress.CurrentAtomicOperationsCount;
                ProgressTotal = progress.TotalAtomicOperationsCount;
                ProgressText = string.Format("{0} / {1}", progress.CurrentItemCount, progress.TotalItemCount);
                if (progress.Item != null)
                {
                    ProgressDescription = progress.Item.Name;
                }
            });
        }
    }
}
