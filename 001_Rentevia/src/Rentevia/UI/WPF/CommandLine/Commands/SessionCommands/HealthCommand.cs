/*
 * Runs the health verb, which starts one of two chained bulk operations over the given files and
 * shows its progress window through the UI dispatcher. The constructor registers two flags that
 * pick the operation, plus exclude-root and two integer recursion-depth options stored on the
 * options object. RunCommand normalises the paths and derives a header path from the first file,
 * then picks the operation. Resolving conflicts takes precedence over repairing the file format,
 * and giving neither flag logs an error and sets a syntax-error exit code.
 */
using Rentevia.Core;
using Rentevia.Desktop;
using Rentevia.Desktop.BulkOperation;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.UI.WPF.Views;
using Strings = Rentevia.Assets.Strings.SecStrings;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class HealthCommand : FileCommand<HealthOptions>, ILoggableCommand
    {
        /// <summary>
        /// The volume settings are read when the command is constructed. Only DriveLetter is used,
        /// to build the header path in physical mode.
        /// </summary>
        private readonly IVolumeSettings volumeSettings = DefaultRenteviaSettings.Instance.VolumeSettings;

        public HealthCommand()
        {
            // Passes true as the third argument, where encrypt and decrypt pass false.
            const bool requireUser = true;
            IsCommand(Strings.LONG_Verb_Health, Strings.SHORT_Verb_Health, requireUser);

            HasOption(Strings.LONG_Key_Health_ResolveConflicts, string.Empty, (Action<string>)(s =>
            {
                this.GetOptions().ResolveConflicts = true;
            }), false);

            HasOption(Strings.LONG_Key_Health_RepairFileFormat, string.Empty, (Action<string>)(s =>
             {
                 this.GetOptions().RepairFileFormat = true;
             }), false);


            RequiresSubLevelArguments();

            HasOption(Strings.LONG_Key_Health_ExcludeRoot, string.Empty, (Action<string>)(s =>
            {
                this.GetOptions().ExcludeRoot = true;
            }), false);

            // Both depth options take an int value. The depths are stored on the options object,
            // which is passed whole to CreateChainedOperation.
            HasOption(Strings.LONG_Key_Health_DirectoriesRecursionDepth, string.Empty, (Action<int>)(i =>
             {
                 this.GetOptions().DirectoriesRecursionDepth = i;
             }), false);

            HasOption(Strings.LONG_Key_Health_FilesRecursionDepth, string.Empty, (Action<int>)(i =>
            {
                this.GetOptions().FilesRecursionDepth = i;
            }), false);
        }

        public override void RunCommand(string[] remainingArguments, HealthOptions options)
        {
            // ShowUI is forced to true whatever the input was.
            options.ShowUI = true;

            // FileCommand has decoded Base64-encoded files already.
            var filePaths = options.Files;

            // The list is copied so that mapping non-physical paths through GetPlainPath leaves
            // options.Files unchanged. Physical paths are used as given.
            var paths = new List<string>(filePaths);
            if (!options.Physical)
            {
                paths = paths.Select(p => FileSystemService.GetPlainPath(p)).ToList();
            }

            // headerPath is null when no files were given. In physical mode it becomes the drive
            // letter followed by the file's virtual path.
            var headerPath = filePaths.FirstOrDefault();
            if (options.Physical)
            {
                headerPath = volumeSettings.DriveLetter + FileSystemService.GetVirtualPath(headerPath);
            }

            // ResolveConflicts is tested first, so it wins when both flags are set.
            if (options.ResolveConflicts)
            {
                var operation = Rentevia.Desktop.BulkOperation.ResolveFileHidingBulkOperation.CreateChainedOperation(headerPath, paths, options);
                DispatcherHelper.CheckBeginInvokeOnUI(() => new ConflictResolutionProgressWindow(operation).Show());
            }
            else if (options.RepairFileFormat)
            {
                var operation = Rentevia.Desktop.BulkOperation.RepairFileFormatBulkOperation.CreateChainedOperation(headerPath, paths, options);
                DispatcherHelper.CheckBeginInvokeOnUI(() => new RepairProgressWindow(operation).Show());
            }
            else
            {
                // Neither operation flag was given, so no window opens and the exit code is
                // SYNTAX_ERROR.
                LogCLIError(Strings.MSG_HealthNoOptionSpecified);
                ExitCode = ExitCode.SYNTAX_ERROR;
            }
        }
    }
}
