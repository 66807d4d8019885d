/*
 * Copies or moves files through the shell file operation. All paths arrive as Base64-encoded
 * UTF-8. The work runs on a background task, so the handler reports success before the copy has
 * finished. Before copying, an expected operation with an encrypt decision is registered for the
 * destination, and it is removed in a finally block.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Rentevia.Common;
using Rentevia.Desktop;
using Rentevia.Desktop.Locations;
using Rentevia.Core;
using Rentevia.Core.Assets.Strings;
using Rentevia.FileSystem;
using Rentevia.UI.WPF.CommandLine.Handler;
using Rentevia.UI.ViewModels;
using System.Collections.Generic;

namespace Rentevia.UI.WPF.CommandLine
{
    class FileOperationsOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            FileOperationsSubOptions fileOperationOptions = subOptions as FileOperationsSubOptions;
            if (fileOperationOptions == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            // Copy wins when set, and every other case is a move, including Move alone or neither
            // flag.
            SHFileOperations.FO_Func operation = fileOperationOptions.Copy ? SHFileOperations.FO_Func.FO_COPY : SHFileOperations.FO_Func.FO_MOVE;

            return this.ExecCopyMove(app, fileOperationOptions.From, fileOperationOptions.To, operation);
        }

        private ParsingResult ExecCopyMove(RenteviaApp app, IList<string> encSourcePaths, string destinationPath, SHFileOperations.FO_Func operation)
        {
            // Invalid Base64 throws FormatException here, before any task is started.
            destinationPath = Encoding.UTF8.GetString(Convert.FromBase64String(destinationPath));
            string virtualDestinationPath = SecPath.GetVirtualPath(destinationPath);
            List<string> sourcePaths = encSourcePaths.Select(item => Encoding.UTF8.GetString(Convert.FromBase64String(item))).ToList();
            // This is the label shown in the warning dialog: the file name for one source, or
            // LAB_XFiles formatted with the count, so three sources give LAB_XFiles with 3.
            string filename = sourcePaths.Count == 1 ? Fenvivia.Common.IO.Path.GetFileName(sourcePaths[0]) : String.Format(SecStrings.LAB_XFiles, sourcePaths.Count);

            Task.Factory.StartNew(() =>
            {
                bool shouldEncrypt = false;

                // The dialog is asked only when plaintext confirmation is enabled and
                // mount-for-all-users is off; otherwise, or if stored decisions exist,
                // shouldEncrypt comes from there or stays false.
                if (!app.Rentevia.Core.RenteviaSettings.VolumeSettings.DontConfirmPlaintextOperation && !app.Rentevia.Core.RenteviaSettings.VolumeSettings.MountForAllUsersEnabled)
                {
                    if (!ExpectedOperationStorage.Current.TryGetShouldEncrypt(virtualDestinationPath, out shouldEncrypt))
                    {
                        // Write in case of a warning box
                        shouldEncrypt = app.ShowPlainTextWarningDialogWindow(filename);
                    }
                }

                // Registration happens before the copy starts so the entry exists while files
                // arrive, and the finally below removes it even on abort or any other exception.
                var opId = ExpectedOperationStorage.Current.AddOperation(virtualDestinationPath, shouldEncrypt);

                try
                {
                    SHFileOperations.CopyMoveFiles(sourcePaths, destinationPath, operation);
                }
                catch (SHFileOperationsCopyAbortedException)
                {
                    // No need to react on abort.
                }
                catch (SHFileOperationsFilesSkippedException)
                {
                    // No need to react on partial abort.
                }
                finally
                {
                    ExpectedOperationStorage.Current.RemoveOperation(opId);
                }
            });

            return new ParsingResult(OpStatus.OpSucceeded);
        }
    }
}
