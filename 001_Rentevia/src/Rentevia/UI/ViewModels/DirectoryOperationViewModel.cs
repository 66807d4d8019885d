/*
 * Wraps one directory operation so a progress page can start it, cancel it and show how far it has
 * got. The constructor builds the title from a format string, subscribes to the operation's Error
 * event and looks up the provider of the desktop location that contains the operation's root
 * entry. StartCommand runs the operation on a background task and stores its result. Progress
 * reports go through an IProgress and are marshalled onto the UI thread before they update the
 * bound properties. Errors are re-raised through this view model's own event, and in design mode
 * several getters return fixed sample values instead of the fields.
 */
using Rentevia.Assets.Strings;
using Rentevia.Desktop.Locations;
using GalaSoft.MvvmLight.CommandWpf;
using System.Linq;

using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.DirectoryOperations;
using System;
using System.Threading.Tasks;

namespace Rentevia.UI.ViewModels
{
    public class DirectoryOperationViewModel : RenteviaBaseViewModel
    {
        #region Private Members

        /// <summary>
        /// Format string with a {0} placeholder, used for both the title (root entry name) and each
        /// progress description (current entry name). For example, "Encrypting {0}..." with entry
        /// MyFolder gives "Encrypting MyFolder...".
        /// </summary>
        private readonly string _operationName;
        /// <summary>
        /// Handed to the operation's Run, which reports progress through it; each report lands in
        /// OnProgress.
        /// </summary>
        private readonly IProgress<DirectoryOperationProgress> _progress;
        private AbstractDirectoryOperation _directoryOperation;
        private DirectoryOperationResult _result;
        private bool _hasSkippedFiles;
        private string _title;
        private bool _isPreparing;
        private long _progressTotal;
        private long _progressValue;
        private string _progressText;
        private string _progressDescription;

        #endregion

        /// <summary>
        /// Design time constructor.
        /// </summary>
        public DirectoryOperationViewModel()
        {
            // Throws whenever the designer is not running, so at runtime only the two-argument
            // constructor can be used.
            if (!DesignData.IsInDesignMode)
            {
                throw new Exception("Design constructor");
            }

            // Fixed sample provider values so the designer has something to display.
            ProviderName = "Dropbox";
            ProviderId = AbstractProviderLoader.ProviderIds.Dropbox.ProviderId;
            IsProviderSyncing = true;
        }

        #region Propertiess

        public string ProviderName { get; private set; }

        public int ProviderId { get; private set; }

        public bool IsProviderSyncing { get; private set; }

        /// <summary>
        /// Returns the directory operation.
        /// </summary>
        public AbstractDirectoryOperation DirectoryOperation
        {
            get { return _directoryOperation; }
            private set
            {
                // MvvmLight's Set assigns the field and raises PropertyChanged only when the value
                // actually differs; every setter in this class works the same way.
                Set(() => DirectoryOperation, ref _directoryOperation, value);
            }
        }

        /// <summary>
        /// Returns the result of the last run.
        /// </summary>
        public DirectoryOperationResult Result
        {
            // In design mode a new, non-canceled result is returned so the designer shows the
            // finished state.
            get { return DesignData.IsInDesignMode ? new DirectoryOperationResult() { Canceled = false } : _result; }
            set
            {
                Set(() => Result, ref _result, value);
            }
        }

        /// <summary>
        /// Returns whether there have been any skipped files in the last run.
        /// </summary>
        public bool HasSkippedFiles
        {
            get { return _hasSkippedFiles; }
            private set
            {
                Set(() => HasSkippedFiles, ref _hasSkippedFiles, value);
            }
        }

        /// <summary>
        /// Returns the title of this operation.
        /// </summary>
        public string Title
        {
            get { return DesignData.IsInDesignMode ? "Encrypting MyFolder..." : _title; }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        /// <summary>
        /// Returns whether this operation is preparing.
        /// </summary>
        public bool IsPreparing
        {
            get { return DesignData.IsInDesignMode ? false : _isPreparing; }
            set
            {
                Set(() => IsPreparing, ref _isPreparing, value);
            }
        }

        /// <summary>
        /// Returns the total progess.
        /// </summary>
        /// <remarks>
        /// This is usually the total number of files.
        /// </remarks>
        public long ProgressTotal
        {
            get { return DesignData.IsInDesignMode ? 100 : _progressTotal; }
            set
            {
                Set(() => ProgressTotal, ref _progressTotal, value);
            }
        }

        /// <summary>
        /// Returns the current progress.
        /// </summary>
        /// <remarks>
        /// This is usually the current number of files.
        /// </remarks>
        public long ProgressValue
        {
            get { return DesignData.IsInDesignMode ? 20 : _progressValue; }
            set
            {
                Set(() => ProgressValue, ref _progressValue, value);
            }
        }

        /// <summary>
        /// This is the number of files already processed / the number of files to be processed.
        /// </summary>
        public string ProgressText
        {
            get { return DesignData.IsInDesignMode ? "20/100 Files" : _progressText; }
            set
            {
                Set(() => ProgressText, ref _progressText, value);
            }
        }

        /// <summary>
        /// Text describing the item currently being processed; it shows the preparing message until
        /// the first report outside the Prepare phase.
        /// </summary>
        public string ProgressDescription
        {
            get { return DesignData.IsInDesignMode ? "Encrypting MyAwsomeFile.txt..." : _progressDescription; }
            set
            {
                Set(() => ProgressDescription, ref _progressDescription, value);
            }
        }

        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="DirectoryOperationViewModel"/> class.
        /// </summary>
        /// <param name="directoryOperation"></param>
        /// <param name="operationName"></param>
        public DirectoryOperationViewModel(AbstractDirectoryOperation directoryOperation, string operationName)
        {
            _operationName = operationName;
            _progress = new Progress<DirectoryOperationProgress>(OnProgress);

            DirectoryOperation = directoryOperation;
            // The view model stays subscribed for as long as the operation can raise Error.
            DirectoryOperation.Error += OnDirectoryOperationError;

            Title = string.Format(operationName, DirectoryOperation.RootStorageEntryInfo.Name);
            ProgressDescription = SecStrings.BUSY_Preparing;

            StartCommand = CreateRelayCommand(RunAsync);
            CancelCommand = CreateRelayCommand(Cancel);

            // Stays -1 when the root entry is in no desktop location; ProviderName then stays null
            // and IsProviderSyncing stays false.
            ProviderId = -1;
            var location = EvaluateProviderLoader();
            if (location != null)
            {
                ProviderName = location.GetName();
                ProviderId = location.ProviderId;
                IsProviderSyncing = location.UsesSync;
            }
        }

        #region RelayCommands

        public RelayCommand StartCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        #endregion

        /// <summary>
        /// Raised when the directory opertion has an error.
        /// </summary>
        public event EventHandler<DirectoryOperationErrorArgs> DirectoryOperationError;

        #region Navigation

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {

        }

        public override void OnNavigatedFrom()
        {

        }

        #endregion

        /// <summary>
        /// Run is synchronous, so it is moved onto a thread-pool task to keep the UI responsive.
        /// After the await, Result and HasSkippedFiles are set on the context that started the
        /// command.
        /// </summary>
        private async void RunAsync()
        {
            Result = await Task.Factory.StartNew(() => _directoryOperation.Run(_progress));
            // Lets the page tell whether the last run skipped any files.
            HasSkippedFiles = Result.SkippedFiles.Any();
        }

        private void Cancel()
        {
            // Cancel is passed to the operation; how a running Run stops is up to the operation.
            DirectoryOperation.Cancel();
        }

        /// <summary>
        /// Re-raises the operation's error to this view model's subscribers. The sender passed on
        /// is the operation, not this view model.
        /// </summary>
        private void OnDirectoryOperationError(object sender, DirectoryOperationErrorArgs args)
        {
            // The handler is copied to a local first, so a subscriber that unsubscribes between
            // the null check and the call cannot cause a null invocation.
            var localHandler = DirectoryOperationError;
            if (localHandler != null)
            {
                localHandler(sender, args);
            }
        }

        /// <summary>
        /// Run on progress
        /// </summary>
        /// <param name="args"></param>
        private void OnProgress(DirectoryOperationProgress args)
        {
            // Reports can arrive from the worker thread, so every property change is made on the
            // UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                IsPreparing = args.Phase == DirectoryOperationPhase.Prepare;

                // During the Prepare phase only IsPreparing changes; the counts and description
                // keep their previous values.
                if (IsPreparing) return;

                ProgressValue = args.CurrentFileCount;
                ProgressTotal = args.TotalFileCount;
                ProgressDescription = string.Format(_operationName, args.StorageEntry.Name);
                // Built from the properties just set; for example, 20 processed of 100 gives "20 /
                // 100".
                ProgressText = string.Format("{0} / {1}", ProgressValue, ProgressTotal);
            });
        }


        /// <summary>
        /// Finds the provider of the desktop location that holds the root entry, or returns null
        /// when there is no such location.
        /// </summary>
        private AbstractProviderLoader EvaluateProviderLoader()
        {
            // The root entry's Id is turned into a virtual path before the desktop location
            // lookup.
            var location = DesktopLocationManager.Instance.GetDesktopLocationForPath(WPF.BCApp.ServicesHolder.PathConverterService.ToVirtualPath(DirectoryOperation.RootStorageEntryInfo.Id), true);
            if (location == null) return null;
            return location.Provider;
        }
    }
}
