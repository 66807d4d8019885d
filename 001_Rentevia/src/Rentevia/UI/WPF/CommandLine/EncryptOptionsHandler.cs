/*
 * Encrypts the files or folders named on the command line, or only their names, without asking
 * first. Execute refuses when filename encryption is requested but switched off in the user
 * settings, or when no user interface was asked for. Each path then goes through optional Base64
 * decoding and mapping of physical paths onto the virtual drive, followed by the encryption and a
 * shell refresh. Failures are logged and shown one by one, and they do not stop the loop. A
 * summary follows only for runs that involve folders and have no failures.
 */
using Rentevia.Core.Assets.Strings;
using Rentevia.Desktop;
using Rentevia.Desktop.DirectoryOperation;
using Rentevia.UI.WPF.Views;
using Rentevia.UI.WPF.Views.Common;
using Fenvivia.Common.Logging;
using System;
using System.IO;
using System.Security.Policy;
using System.Text;

namespace Rentevia.UI.WPF.CommandLine
{
    internal class EncryptOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            var options = subOptions as EncryptSubOptions;

            if (options == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            bool fileNameEncryption;
            // The check applies only when the value parses as a boolean setting, so an unparsable
            // value passes through.
            if (CLHelper.TryGetBooleanSettings(options.FileNameEncryption, out fileNameEncryption))
            {
                if (fileNameEncryption && !app.Rentevia.Core.RenteviaSettings.UserSettings.FilenameEncryptionEnabled)
                {
                    return new ParsingResult(OpStatus.OpFailed, "Filename encryption not allowed!");
                }
            }


            var paths = options.Files;

            if (!options.ShowUI)
            {
                // encryption without showing a user interface is not supported currently
                return new ParsingResult(OpStatus.OpFailed, "Currently there no user interface is not supported");
            }

            var dirsAffected = false;
            string resText = "";

            bool hasError = false;

            for (int i = 0; i < paths.Count; i++)
            {
                resText = paths[i];

                if (options.Base64Encoded)
                {
                    resText = Encoding.UTF8.GetString(Convert.FromBase64String(resText));
                }
                // Physical paths are mapped to the virtual drive only when no provider destination
                // is given.
                if (options.Physical && options.ProviderDestination == null)
                {
                    resText = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter
                              + app.Rentevia.FileSystemService.GetVirtualPath(resText);
                }

                try
                {
                    // This is tested before encryption, and one existing folder in the list is
                    // enough.
                    dirsAffected |= Fenvivia.Common.IO.Directory.Exists(resText);

                    // A provider destination takes precedence over name-only encryption.
                    if (options.ProviderDestination != null)
                    {
                        EncryptItemToProvider(app, resText, options.ProviderDestination);
                    }
                    else if (options.NameForFile)
                    {
                        EncryptNameForFile(app, resText);
                    }
                    else
                    {
                        app.Rentevia.FileSystemService.EncryptItem(resText);
                        IntPtr toRefresh;
                        // The shell is told to update the item and flush the notice, so Explorer
                        // shows its new state.
                        GeneralNative.SHParseDisplayName(resText, IntPtr.Zero, out toRefresh, 0, IntPtr.Zero);
                        GeneralNative.SHChangeNotify((uint)ShellChangeNotifyEventID.SHCNE_UPDATEITEM, (uint)ShellAttributesRefreshFlags.SHCNF_FLUSH, toRefresh, IntPtr.Zero);
                    }
                }
                catch (CryptDirectoryFailedDetailedException e)
                {
                    hasError = true;
                    // Each failure is logged under the ENCRYPT label before its window appears.
                    Log.CLI.Error("ENCRYPT", e);
                    MessageWindow.Show(e.FailureReason + Environment.NewLine + e.RecoverySuggestion, e.Title, SecToolkit.SecDialogIcon.Error);
                }
                catch (Exception e)
                {
                    hasError = true;
                    Log.CLI.Error("ENCRYPT", e);
                    MessageWindow.Show(e.Message, SecStrings.LAB_RenteviaError, SecToolkit.SecDialogIcon.Error);
                }
            }

            // All four conditions must hold. With one path the message names the last resText, and
            // with several a generic message is shown.
            if (dirsAffected && !options.NameForFile && !options.SuppressDialog && !hasError)
            {
                if (paths.Count == 1)
                {
                    MessageWindow.Show(string.Format(SecStrings.TEXT_EncryptionSuccessMessage, resText), SecStrings.LAB_EncryptionSuccessful, SecToolkit.SecDialogIcon.Info);
                }
                else
                {
                    MessageWindow.Show(string.Format(SecStrings.TEXT_MultipleElementsEncryptionSuccessMessage), SecStrings.LAB_EncryptionSuccessful, SecToolkit.SecDialogIcon.Info);
                }
            }

            // Item failures do not change the result, since they were reported in their own
            // windows.
            return new ParsingResult(OpStatus.OpSucceeded);
        }

        private void EncryptItemToProvider(RenteviaApp app, string physicalPath, string provider)
        {
            provider = Encoding.UTF8.GetString(Convert.FromBase64String(provider));

            throw new NotImplementedException();
        }

        private void EncryptNameForFile(RenteviaApp app, string virtualPath)
        {
            // Users whose policy forbids filename encryption get a PolicyException, which
            // Execute's general catch shows in an error window.
            if (app.Rentevia.Core.CurrentUser.FilenameEncryptionForbidden)
            {
                throw new PolicyException("filename encryption is deactivated by policy");
            }

            // true selects encryption of names, where the decrypt handler passes false.
            var operation = new CryptFilenamesDirectoryOperation(
                virtualPath,
                app.Rentevia,
                app.Rentevia.Core.CurrentUser.KeyHolders,
                true);

            // As in decryption, the window is started on the UI thread, possibly after this method
            // has returned.
            GalaSoft.MvvmLight.Threading.DispatcherHelper.CheckBeginInvokeOnUI(
                () =>
                {
                    new DirectoryOperationWindow().Show(operation, SecStrings.BUSY_EncryptingFilenameOfX);
                });
        }
    }
}
