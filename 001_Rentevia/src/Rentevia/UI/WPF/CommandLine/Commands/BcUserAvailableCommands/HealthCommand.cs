/*
 * Implements the health command, which hands a list of files to one of two repair bulk operations
 * and shows it in a BulkOperationWindow. RunCommand refuses to run without the show-UI option. It
 * decodes the file arguments when they are Base64 and maps them to plain paths unless they are
 * physical. It also derives one representative path that goes to the operation and the window.
 * Resolve-conflicts is chosen before repair-file-format; with neither, the run ends with a syntax
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Desktop.BulkOperation;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Rentevia.UI.WPF.Views;
using GalaSoft.MvvmLight.Threading;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    public class HealthCommand : FileCommand<HealthOptions>, IBcUserAvailableCommand, ILoggableCommand
    {
        public HealthCommand()
        {
            IsCommand("health", "rentevia repair tool 2.0", true);
            HasOption("resolve-conflicts", string.Empty, s => CommandOptions.ResolveConflicts = true);
            HasOption("repair-file-format", string.Empty, s => CommandOptions.RepairFileFormat = true);
            RequiresSubLevelArguments();
            HasOption("er|exclude-root", string.Empty, new Action<string>(s => CommandOptions.ExcludeRoot = true), true);
            HasOption<int>("drd|directories-recursion-depth", string.Empty, new Action<int>(i => CommandOptions.DirectoriesRecursionDepth = i), true);
            HasOption<int>("frd|files-recursion-depth", string.Empty, new Action<int>(i => CommandOptions.FilesRecursionDepth = i), true);
            HasOption("u|show-ui", string.Empty, new Action<string>(i => CommandOptions.ShowUI = true));
        }

        public override void RunCommand(string[] remainingArguments, HealthOptions options)
        {
            if (!options.ShowUI)
            {
                LogCLIError("This Command currently only runs with UI");
                ExitCode = ExitCode.OPERATION_FORBIDDEN;
                return;
            }

            var rentevia = RenteviaApp.Instance.Rentevia;

            var filesList = options.Files;

            if (options.Base64Encoded)
            {
                // Each argument is decoded from Base64 and the resulting bytes are read as UTF-8
                // text.
                filesList = filesList.Select(item => System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(item))).ToList();
            }

            // A separate copy, so filesList keeps the decoded arguments as given while this list
            // may be converted to plain paths.
            var convertedFilesList = new List<string>(filesList);

            if (!options.Physical)
            {
                convertedFilesList = convertedFilesList.Select(item => rentevia.FileSystemService.GetPlainPath(item)).ToList();
            }

            // Taken from the unconverted list, so for non-physical input it stays in its given
            // form; it is null when no files were passed.
            var representative = filesList.FirstOrDefault();

            if (options.Physical)
            {
                // For physical input the representative becomes the volume's drive letter followed
                // by the virtual path of the first file.
                representative = rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter + rentevia.FileSystemService.GetVirtualPath(representative);
            }

            if (options.ResolveConflicts)
            {
                var chainedOperation = ResolveFileHidingBulkOperation.CreateChainedOperation(representative, convertedFilesList, options, rentevia);
                // CheckBeginInvokeOnUI runs the action at once when already on the UI thread, or
                // queues it there from any other thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationWindow().Show(chainedOperation, representative));
            }
            else if (options.RepairFileFormat)
            {
                var chainedOperation = RepairFileFormatBulkOperation.CreateChainedOperation(representative, convertedFilesList, options);
                DispatcherHelper.CheckBeginInvokeOnUI(() => new BulkOperationWindow().Show(chainedOperation, representative));
            }
            else
            {
                LogCLIError("No command selected");
                ExitCode = ExitCode.SYNTAX_ERROR;
            }
        }
    }
}
