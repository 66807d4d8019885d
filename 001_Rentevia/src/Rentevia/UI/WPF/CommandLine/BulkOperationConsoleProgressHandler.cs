using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    ///     This type is responsible to print output for the command line ".......," behaviour when file operations like
    ///     copy/move are
    ///     executing. It will write to the provided <see cref="TextWriter" /> and will also subscribe/unsubcribe to the
    ///     correspoding <see cref="BulkOperationViewModel{T}" />. At the time, this object is created, it is expected that
    ///     the <see cref="BulkOperationViewModel{T}" /> is not in an executing state and has no executed ot running bulk
    ///     operation yet. You cannot use a <see cref="BulkOperationConsoleProgressHandler{T}" /> to print proxy
    ///     <see cref="BulkOperationViewModel{T}" />, but you cna use it to print actual <see cref="BulkOperationViewModel{T}" />.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BulkOperationConsoleProgressHandler<T> where T : StorageEntryInfoWithRootItem
    {
        /// <summary>
        /// Guards the title, phase header and progress bar so reports raised on different threads
        /// do not interleave their console output.
        /// </summary>
        private readonly object dotLock = new object();
        /// <summary>
        /// Set exactly once, when the operation finishes or fails, so a waiting caller can resume
        /// after the final line is printed.
        /// </summary>
        private readonly ManualResetEvent semaphore;
        private readonly TextWriter console;
        private readonly BulkOperationViewModel<T> viewModel;
        private readonly string title;
        private readonly PropertyChangedEventHandler watchViewModel;
        private BulkOperationPhase? operation;
        private ConsoleProgressBar progressBar;
        /// <summary>
        /// True until the first progress report, so the title is written once, ahead of the first
        /// phase header.
        /// </summary>
        private bool skipBegin = true;
        private TaskStatus operationStatus;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BulkOperationConsoleProgressHandler{T}" /> class.
        /// </summary>
        /// <param name="console">The console.</param>
        /// <param name="vm">The vm.</param>
        public BulkOperationConsoleProgressHandler(TextWriter console, BulkOperationViewModel<T> vm, ManualResetEvent semaphore)
        {
            this.console = console;
            this.title = vm.Title + " : ";
            this.semaphore = semaphore;
            this.viewModel = vm;
            // Kept in a field so the same delegate instance can be removed again in Unsubscribe.
            this.watchViewModel = (s, e) =>
                                  {
                                      // Only ProgressValue changes trigger output; the other
                                      // progress properties are read along with it.
                                      if (e.PropertyName == this.viewModel.GetPropertyName(() => vm.ProgressValue))
                                      {
                                          this.Update(this.viewModel.IsPreparing, this.viewModel.ProgressValue, this.viewModel.ProgressTotal, this.viewModel.ProgressText);
                                      }
                                  };
            this.viewModel.PropertyChanged += this.watchViewModel;
            vm.BulkOperation.Error += this.OnBulkOperationError;
            vm.BulkOperation.Finished += this.OnBulkOperationFinished;
        }

        public TaskStatus OperationStatus => this.operationStatus;

        private void RepeportOperationStatus(TaskStatus status)
        {
            this.operationStatus = status;
        }

        void OnBulkOperationFinished(object sender, EventArgs e)
        {
            this.RepeportOperationStatus(TaskStatus.RanToCompletion);
            this.progressBar?.Dispose();
            this.console.WriteLine("DONE");
            this.Unsubscribe();
        }

        /// <summary>
        /// Any error aborts the whole operation; this handler never offers a retry.
        /// </summary>
        void OnBulkOperationError(object sender, FilesystemBulkOperationErrorArgs<T> e)
        {
            this.RepeportOperationStatus(TaskStatus.Faulted);
            e.Handling = BulkOperationErrorHandling.Abort;
            this.progressBar?.Dispose();
            // Entries before the failing one have already been processed, so the message tells the
            // user the partial result remains.
            this.console.WriteLine("Command failed at Entry " + e.ResponsibleItem?.Name + "\r\nEvery Entry up to the failing one was copied");
            this.Unsubscribe();
        }

        private void Update(bool isPreparing, long value, long total, string text)
        {
            this.RepeportOperationStatus(TaskStatus.Running);
            lock (this.dotLock)
            {
                if (this.skipBegin)
                {
                    if (!string.IsNullOrWhiteSpace(this.title))
                    {
                        this.console.Write(this.title);
                    }

                    this.skipBegin = false;
                }

                var phase = isPreparing ? BulkOperationPhase.Preparing : BulkOperationPhase.Executing;
                // A new bar is started on the first report and whenever the phase switches between
                // Preparing and Executing.
                if (!this.operation.HasValue || this.operation.Value != phase)
                {
                    this.progressBar?.Dispose();
                    // Ends the previous phase's line so the next phase header starts on its own
                    // line.
                    if (this.progressBar != null)
                    {
                        this.console.WriteLine();
                    }

                    this.progressBar = new ConsoleProgressBar(this.console, true);
                    this.operation = phase;
                    this.console.Write(Enum.GetName(typeof(BulkOperationPhase), this.operation) + ":\t");
                }

                // A total of zero is treated as one to avoid dividing by zero, e.g. value 5 of
                // total 0 reports 5.0 and value 50 of total 200 reports 0.25.
                this.progressBar?.Report(new ProgressReport { Value = (double)value / (total == 0 ? 1 : total), Message = text });
            }
        }

        private void Unsubscribe()
        {
            this.viewModel.PropertyChanged -= this.watchViewModel;
            this.viewModel.BulkOperation.Error -= this.OnBulkOperationError;
            this.viewModel.BulkOperation.Finished -= this.OnBulkOperationFinished;
            // Releases the waiter only after all handlers are detached, so no later event can
            // write to the console.
            this.semaphore.Set();
        }
    }
}
