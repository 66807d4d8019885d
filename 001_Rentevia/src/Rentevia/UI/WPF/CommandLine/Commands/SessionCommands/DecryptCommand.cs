/*
 * Runs the decrypt verb on the files given on the command line. By default it decrypts their
 * contents; with the name-for-file flag it decrypts their names. RunCommand passes a fixed chain
 * of gates, and any of them can end the command early: a policy check, a per-path provider check,
 * an access check and, unless dialogs are suppressed, a confirmation question. The surviving
 * virtual absolute paths then go to one of two builders. With dialogs, each builder shows the bulk
 * operation in a progress window through the UI dispatcher. In console mode it blocks until the
 * progress handler's reset event is set and maps a faulted run to an error exit code.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core.Exceptions;
using Rentevia.Desktop;
using Rentevia.Desktop.BulkOperation;
using Rentevia.Desktop.Locations;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Rentevia.UI.WPF.Views;
using Rentevia.UI.WPF.Views.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class DecryptCommand : FileCommand<DecryptOptions>, ILoggableCommand
    {
        public DecryptCommand()
        {
            IsCommand("decrypt", "de", false);

            // Both flags take no value, so each handler ignores its argument and only sets its
            // flag.
            HasOption("s", "suppress-dialog", (Action<string>)(s =>
            {
                this.GetOptions().SuppressDialog = true;
            }), false);

            HasOption("n", "name-for-file", (Action<string>)(s =>
            {
                this.GetOptions().NameForFile = true;
            }), false);
        }

        public override void RunCommand(string[] remainingArguments, DecryptOptions options)
        {
            var withUI = !options.SuppressDialog;
            // Which policy check runs depends on the mode: name decryption or content decryption.
            // A false result ends the command with no further work here.
            if (options.NameForFile)
            {
                if (!CheckAndHandlePolicyRestrictions(withUI, PolicyException.ThrowIfFilenameDecryptionIsProhibited))
                {
                    return;
                }
            }
            else
            {
                if (!CheckAndHandlePolicyRestrictions(withUI, PolicyException.ThrowIfDecryptionIsProhibited))
                {
                    return;
                }
            }

            // The physical paths are resolved once and reused by the provider check, the access
            // check and the conversion to virtual paths below.
            var physicalPaths = GetPhysicalPaths();

            if (!options.NameForFile)
            {
                // Each path is checked against its provider using its virtual absolute path. The
                // two provider blocks have opposite conditions, so exactly one of them runs.
                if (!CheckAndHandleProviderRestrictions(withUI, physicalPaths, (provider, path) => provider.ThrowIfDecryptionIsNotPossible(path.Virtual.Absolute)))
                {
                    return;
                }
            }

            if (options.NameForFile)
            {
                if (!CheckAndHandleProviderRestrictions(withUI, physicalPaths, (provider, path) => provider.ThrowIfFilenameDecryptionIsNotPossible(path.Virtual.Absolute)))
                {
                    return;
                }
            }

            if (!CheckAndHandleFailedRenteviaAccess(!options.SuppressDialog, physicalPaths))
            {
                return;
            }

            // Everything after this line works on virtual absolute path strings, not on physical
            // paths.
            var paths = physicalPaths.ToVirtualPaths().AbsolutePaths();

            // The variable now holds consent to proceed. It starts true when -s was given, so no
            // question is asked; otherwise it takes the user's answer. For example, with no -s and
            // the user answering no, it becomes false and the command aborts below.
            var suppressDialog = options.SuppressDialog;
            if (!suppressDialog)
            {
                if (options.NameForFile)
                {
                    suppressDialog = MessageWindow.ShowQuestion(Assets.Strings.SecStrings.MSG_AreYouSureDecryptFileOrFolderNameHere, Assets.Strings.SecStrings.LAB_Rentevia);
                }
                else
                {
                    // If any path fails IsCryptOperationReasonable(p, false), the question gets
                    // the LAB_ImproveYourWorkflow heading instead of the plain product label. The
                    // message text is the same either way.
                    var header = paths.Any(p => !FileSystemService.IsCryptOperationReasonable(p, false)) ? Assets.Strings.SecStrings.LAB_ImproveYourWorkflow : Assets.Strings.SecStrings.LAB_Rentevia;
                    suppressDialog = MessageWindowWithHyperlink.ShowQuestion(Assets.Strings.SecStrings.TEXT_DecryptionOfEncryptedItemWarning_WIN, header, Assets.Strings.SecStrings.MSG_LearnMoreAboutBcHere_COLON, Assets.Strings.Internals.Url_Manual_Encryption_Decryption, Assets.Strings.SecStrings.LAB_RenteviaSupportCenter);
                }
            }

            if (!suppressDialog)
            {
                // Declining sets the ABORTED exit code and creates no bulk operation.
                ExitCode = ExitCode.ABORTED;
                return;
            }

            if (options.NameForFile)
            {
                CreateNamesBulkOperation(paths, !options.SuppressDialog);
            }
            else
            {
                CreateItemBulkOperation(paths, !options.SuppressDialog);
            }
        }

        /// <summary>
        /// Passes false as the second constructor argument, where encrypt passes true. The paths
        /// list must be non-empty because First() throws on an empty list.
        /// </summary>
        private void CreateNamesBulkOperation(IList<string> paths, bool withUI)
        {
            if (withUI)
            {
                var bulkOperation = new CryptItemNamesBulkOperation(paths, false);
                // The window is built and shown through the dispatcher. This branch neither waits
                // for the operation nor sets ExitCode from its outcome.
                DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<StorageEntryInfoWithRootItem>(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(bulkOperation, paths.First())).Show());
            }
            else
            {
                // The console branch passes the command's CancellationTokenSource, which the UI
                // branch does not.
                var bulkOperation = new CryptItemNamesBulkOperation(paths, false, CancellationTokenSource);
                var viewModel = new BulkOperationViewModel<StorageEntryInfoWithRootItem>(bulkOperation, paths.First());
                var resetEvent = new System.Threading.ManualResetEvent(false);
                var progressHandler = new BulkOperationConsoleProgressHandler<StorageEntryInfoWithRootItem>(Console, viewModel, resetEvent);
                // The progress handler already holds the view model and the reset event when the
                // operation starts. WaitOne then blocks this thread until that event is set.
                viewModel.StartCommand.Execute(null);
                resetEvent.WaitOne();

                // Only a Faulted status changes the exit code; any other final status leaves
                // ExitCode as it was.
                if (progressHandler.OperationStatus == System.Threading.Tasks.TaskStatus.Faulted)
                {
                    ExitCode = ExitCode.UNHANDLED_EXCEPTION;
                }
            }
        }

        private void CreateItemBulkOperation(IList<string> paths, bool withUI)
        {
            // When there is no current user, or the user has the EncryptionRequired policy, the
            // method returns without an operation and without changing ExitCode. This happens even
            // after the user has confirmed.
            if (UserManagementService.CurrentUser == null || UserManagementService.CurrentUser.HasPolicy(Core.UserManagement.Domain.PolicyKey.EncryptionRequired))
            {
                return;
            }

            // This is true only for a single path that is an existing file. Several paths, or a
            // single folder, give false.
            var needsManualSaveLocationChooser = paths.Count == 1 && Fenvivia.Common.IO.File.Exists(paths[0]);
            if (withUI && needsManualSaveLocationChooser == false)
            {
                var operation = new CryptItemsBulkOperation(paths, false);
                DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<StorageEntryInfoWithRootItem>(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First())).Show());
            }
            else if (withUI && needsManualSaveLocationChooser == true)
            {
                var operation = new CryptItemsBulkOperation(paths, false, CancellationTokenSource);
                // The threshold is 10 * 1024 * 1024 = 10,485,760 bytes. A file of that size or
                // larger gets the progress window; a smaller one is started directly, with only an
                // error handler attached.
                if (Fenvivia.Common.IO.File.GetFileSystemEntryInfo(paths[0]).FileSize >= 10 * 1024 * 1024)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<StorageEntryInfoWithRootItem>(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First())).Show());
                }
                else
                {
                    var viewModel = new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First());
                    var errorHandler = new BulkOperationErrorOnlyHandler<StorageEntryInfoWithRootItem>(viewModel, Assets.Strings.SecStrings.LAB_DecryptionFailed, Assets.Strings.SecStrings.MSG_FailedToDecryptXRetry);
                    // The operation starts without waiting, and RunCommand returns right after.
                    viewModel.StartCommand.Execute(null);
                }
            }
            else
            {
                // Console mode uses the same blocking pattern as the name operation, with a
                // Faulted status mapped to UNHANDLED_EXCEPTION.
                var operation = new CryptItemsBulkOperation(paths, false, CancellationTokenSource);
                var viewModel = new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First());
                var resetEvent = new System.Threading.ManualResetEvent(false);
                var progressHandler = new BulkOperationConsoleProgressHandler<StorageEntryInfoWithRootItem>(Console, viewModel, resetEvent);
                viewModel.StartCommand.Execute(null);
                resetEvent.WaitOne();

                if (progressHandler.OperationStatus == System.Threading.Tasks.TaskStatus.Faulted)
                {
                    ExitCode = ExitCode.UNHANDLED_EXCEPTION;
                }
            }
        }
    }
}
