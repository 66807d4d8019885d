/*
 * Runs the encrypt verb, which encrypts either the contents or, with the name-for-file flag, the
 * names of the files given on the command line. Unlike decrypt, only name encryption has a policy
 * gate, only the name path checks access, and no confirmation is asked. After the per-path
 * provider check, names go to CreateFilenameBulkOperation as physical paths and contents go to
 * CreateFileBulkOperation as virtual absolute paths. Both builders show a progress window through
 * the UI dispatcher when dialogs are allowed. With dialogs suppressed, they block on a console
 * progress handler and set UNHANDLED_EXCEPTION on a faulted run.
 */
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
    public class EncryptCommand : FileCommand<EncryptOptions>, ILoggableCommand
    {
        public EncryptCommand()
        {
            IsCommand("encrypt", "en", false);
            HasOption("n", "name-for-file", (Action<string>)(s =>
             {
                 this.GetOptions().NameForFile = true;
             }), false);

            HasOption("s", "suppress-dialog", (Action<string>)(s =>
            {
                this.GetOptions().SuppressDialog = true;
            }), false);
        }

        public override void RunCommand(string[] remainingArguments, EncryptOptions options)
        {
            // The -s flag turns off every dialog and switches both builders to console mode.
            var withUI = !options.SuppressDialog;

            // Only name encryption goes through a policy check here; content encryption goes
            // straight to the provider check.
            if (options.NameForFile)
            {
                if (!CheckAndHandlePolicyRestrictions(withUI, PolicyException.ThrowIfFilenameEncryptionIsProhibited))
                {
                    return;
                }
            }

            // ToList materialises the paths as the IList<PhysicalPath> that
            // CreateFilenameBulkOperation takes.
            var physicalPaths = GetPhysicalPaths().ToList();
            if (options.NameForFile)
            {
                if (!CheckAndHandleProviderRestrictions(withUI, physicalPaths, (provider, path) => provider.ThrowIfFilenameEncryptionIsNotPossible(path.Virtual.Absolute)))
                {
                    return;
                }
            }

            if (!options.NameForFile)
            {
                // Each path is checked against its provider by its virtual absolute path. A false
                // result ends the command.
                if (!CheckAndHandleProviderRestrictions(withUI, physicalPaths, (provider, path) => provider.ThrowIfEncryptionIsNotPossible(path.Virtual.Absolute)))
                {
                    return;
                }
            }

            if (options.NameForFile)
            {
                // The name path gets physical paths because its builder runs the access check
                // before converting them.
                CreateFilenameBulkOperation(physicalPaths, withUI);
            }
            else
            {
                CreateFileBulkOperation(physicalPaths.ToVirtualPaths().AbsolutePaths(), withUI);
            }
        }

        private void CreateFilenameBulkOperation(IList<PhysicalPath> physicalPaths, bool withUI)
        {
            // The access check runs only for name encryption; a false result ends the command
            // before any operation exists.
            if (!CheckAndHandleFailedRenteviaAccess(withUI, physicalPaths))
            {
                return;
            }

            var paths = physicalPaths.ToVirtualPaths().AbsolutePaths();

            if (withUI)
            {
                // Passes true as the second constructor argument, where decrypt passes false. The
                // paths list must be non-empty because First() throws on an empty list.
                var operation = new CryptItemNamesBulkOperation(paths, true);
                DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<StorageEntryInfoWithRootItem>(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First())).Show());
            }
            else
            {
                // Console mode passes the command's cancellation source and then blocks on the
                // reset event until the progress handler sets it.
                var operation = new CryptItemNamesBulkOperation(paths, true, CancellationTokenSource);
                var viewModel = new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First());
                var resetEvent = new System.Threading.ManualResetEvent(false);
                var progressHandler = new BulkOperationConsoleProgressHandler<StorageEntryInfoWithRootItem>(Console, viewModel, resetEvent);
                viewModel.StartCommand.Execute(null);
                resetEvent.WaitOne();

                // Only a Faulted status changes the exit code.
                if (progressHandler.OperationStatus == System.Threading.Tasks.TaskStatus.Faulted)
                {
                    ExitCode = ExitCode.UNHANDLED_EXCEPTION;
                }
            }
        }

        private void CreateFileBulkOperation(IList<string> paths, bool withUI)
        {
            // This is true only when exactly one path is given and it is an existing file.
            var needsManualSaveLocationChooser = paths.Count == 1 && Fenvivia.Common.IO.File.Exists(paths[0]);
            // The info dialog appears when any path fails IsCryptOperationReasonable(path, true).
            // It only informs; encryption continues after it.
            if (withUI && paths.Any(path => FileSystemService.IsCryptOperationReasonable(path, true) == false))
            {
                MessageWindowWithHyperlink.ShowInfoDialog(Assets.Strings.SecStrings.TEXT_EncryptionOfDecryptedItemWarning_WIN, Assets.Strings.SecStrings.LAB_ImproveYourWorkflow, Assets.Strings.SecStrings.MSG_LearnMoreAboutBcHere_COLON, Assets.Strings.Internals.Url_Manual_Encryption_Decryption, Assets.Strings.SecStrings.LAB_RenteviaSupportCenter);
            }

            if (withUI && !needsManualSaveLocationChooser)
            {
                var operation = new CryptItemsBulkOperation(paths, true);
                DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<StorageEntryInfoWithRootItem>(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First())).Show());
            }
            else if (withUI && needsManualSaveLocationChooser)
            {
                var operation = new CryptItemsBulkOperation(paths, true, CancellationTokenSource);
                // Files of 10,485,760 bytes (10 * 1024 * 1024) or more get a progress window;
                // smaller ones start directly, with an error-only handler holding the
                // encryption-failure strings.
                if (Fenvivia.Common.IO.File.GetFileSystemEntryInfo(paths[0]).FileSize >= 10 * 1024 * 1024)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationProgressWindow<StorageEntryInfoWithRootItem>(new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First())).Show());
                }
                else
                {
                    var viewModel = new BulkOperationViewModel<StorageEntryInfoWithRootItem>(operation, paths.First());
                    var errorHandler = new BulkOperationErrorOnlyHandler<StorageEntryInfoWithRootItem>(viewModel, Assets.Strings.SecStrings.LAB_EncryptionFailed, Assets.Strings.SecStrings.MSG_FailedToEncryptXRetry);
                    viewModel.StartCommand.Execute(null);
                }
            }
            else
            {
                // Console mode blocks until the handler's reset event is set, then maps a Faulted
                // status to UNHANDLED_EXCEPTION.
                var operation = new CryptItemsBulkOperation(paths, true, CancellationTokenSource);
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
