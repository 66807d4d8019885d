/*
 * Prints a bulk operation's progress to a TextWriter and sets a ManualResetEvent when the
 * operation ends. The constructor hooks the view model's property changes and the operation's
 * Error and Finished events. Each ProgressValue change reaches OnProgress, which prints the title
 * once and starts a new ConsoleProgressBar with a heading whenever the phase switches between
 * verification and execution. It then reports the fraction done. Finished or Error records
 * OperationStatus, disposes the bar, prints a closing line, and detaches every handler before
 * setting the event.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.Log;
using Rentevia.Core.Localization.Extensions;
using Rentevia.Desktop.Logger;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.UI.WPF.CommandLine
{
    public class BulkOperationConsoleProgressHandler
    {
        private ConsoleProgressBar _consoleProgress;
        /// <summary>
        /// _firstRun and _phase are only read and written under _lock.
        /// </summary>
        private bool _firstRun = true;
        private readonly object _lock = new object();

        private BulkOperationPhase? _phase;
        private readonly TextWriter _console;
        private readonly string _title;
        private readonly ManualResetEvent _semaphore;
        private readonly BulkOperationViewModel _vm;
        private readonly PropertyChangedEventHandler _handler;

        public TaskStatus OperationStatus { get; private set; }

        public BulkOperationConsoleProgressHandler(TextWriter console, BulkOperationViewModel vm, ManualResetEvent semaphore)
        {
            _console = console;
            // The newline is appended so the title ends its own line; a null Title leaves only
            // "\n", which the whitespace check in OnProgress skips.
            _title = $"{vm.Title}\n";
            _semaphore = semaphore;
            _vm = vm;

            _handler = (sender, args) =>
            {
                // Only ProgressValue changes trigger output; the other progress properties are
                // read whenever ProgressValue next changes.
                if (args.PropertyName == _vm.GetPropertyName(() => vm.ProgressValue))
                {
                    OnProgress(_vm.IsPreparing, _vm.ProgressValue, _vm.ProgressTotal, _vm.ProgressText);
                }
            };

            _vm.PropertyChanged += _handler;
            vm.BulkOperation.Error += OnError;
            vm.BulkOperation.Finished += OnFinish;
        }

        private void OnFinish(object sender, EventArgs args)
        {
            OperationStatus = TaskStatus.RanToCompletion;
            _consoleProgress?.Dispose();

            _console.WriteLine("Operation finished.");
            ReleaseResources();
        }

        private void OnError(object sender, FilesystemBulkOperationErrorArgs errorArgs)
        {
            OperationStatus = TaskStatus.Faulted;
            errorArgs.Handling = BulkOperationErrorHandling.Abort;
            _consoleProgress?.Dispose();

            // A null ResponsibleItem prints an empty name.
            _console.WriteLine($"Operation failed on {errorArgs.ResponsibleItem?.Name}.");
            ReleaseResources();
        }

        private void OnProgress(bool isPreparing, long currentItemCount, long totalItemCount,
            string progresstext)
        {
            OperationStatus = TaskStatus.Running;
            lock (_lock)
            {
                if (_firstRun)
                {
                    if(!string.IsNullOrWhiteSpace(_title)) _console.Write(_title);
                    _firstRun = false;
                }

                // IsPreparing maps to Verification, anything else to Execution; a null _phase
                // (first call) or a change starts a fresh bar.
                var newPhase = isPreparing ? BulkOperationPhase.Verification : BulkOperationPhase.Execution;
                if (!_phase.HasValue || _phase.Value != newPhase)
                {
                    // The old bar is disposed before "Done." is written; on the first call there
                    // is no bar and nothing is printed.
                    _consoleProgress?.Dispose();
                    if (_consoleProgress != null) _console.WriteLine("Done.");
                    _consoleProgress = new ConsoleProgressBar(_console, true);
                    _phase = newPhase;
                    _console.Write($"{Enum.GetName(typeof(BulkOperationPhase), _phase)}.. ");
                    
                }

                // A zero total is treated as 1, so the value stays finite: 30 of 120 gives 0.25,
                // and 0 of 0 gives 0.
                _consoleProgress?.Report(new ProgressReport()
                {
                    Value = currentItemCount / (double) (totalItemCount != 0L ? totalItemCount : 1L), Message = progresstext
                });
            }
        }

        private void ReleaseResources()
        {
            // Detaching all three handlers keeps later events from writing through this object,
            // and the wait handle is set only after that.
            _vm.PropertyChanged -= _handler;
            _vm.BulkOperation.Error -= OnError;
            _vm.BulkOperation.Finished -= OnFinish;
            _semaphore.Set();
        }
    }
}
