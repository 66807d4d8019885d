/*
 * Decrypts the files or folders named on the command line, or only their names, after an optional
 * confirmation question. Execute asks on the UI thread unless SuppressDialog is set. It then
 * decodes each path from Base64 if asked, maps physical paths onto the virtual drive and decrypts
 * each item in turn. Each failure is shown in its own error window and the loop goes on. A summary
 * window follows when at least one folder was involved and nothing failed. The result is
 * OpSucceeded even when the user declines or some items fail.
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
    internal class DecryptOptionsHandler : AbstractSubOptionsHandler
    {
        private const string BcFileEnding = ".bc";

        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            var options = subOptions as DecryptSubOptions;

            if (options == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            // SuppressDialog counts as consent, so no question is asked.
            bool userConfirmed = options.SuppressDialog;

            if (!userConfirmed)
            {
                // The two branches differ only in the question text: one asks about decrypting
                // names, the other about decrypting content.
                if (options.NameForFile)
                {
                    // Dispatcher.Invoke runs the question synchronously on the UI thread, so
                    // userConfirmed holds the answer before it is tested below.
                    global::System.Windows.Application.Current.Dispatcher.Invoke(
                        new Action(() =>
                            {
                                userConfirmed = MessageWindow.ShowQuestion(SecStrings.MSG_AreYouSureDecryptFileOrFolderNameHere, SecStrings.LAB_Rentevia);
                            }));
                }
                else
                {
                    global::System.Windows.Application.Current.Dispatcher.Invoke(
                        new Action(() =>
                            {
                                userConfirmed = MessageWindow.ShowQuestion(SecStrings.MSG_AreYouSureDecryptFileOrFolderHere, SecStrings.LAB_Rentevia);
                            }));
                }
            }

            if (userConfirmed)
            {
                var vpaths = options.Files;

                if (options.ComingFromUntreatedArgs)
                {
                    throw new NotImplementedException();
                }

                if (!options.ShowUI)
                {
                    // decrypt without showing a user interface is not supported currently
                    return new ParsingResult(OpStatus.OpFailed, "Currently there no user interface is not supported");
                }

                var dirsAffected = false;
                var resText = "";

                bool hasError = false;

                for (int i = 0; i < vpaths.Count; i++)
                {
                    // resText keeps the last processed path after the loop, and the single-item
                    // success message uses it.
                    resText = vpaths[i];
                    // Decoding comes before the physical mapping, so a Base64 argument is first
                    // turned into a plain path and then mapped.
                    if (options.Base64Encoded)
                    {
                        resText = Encoding.UTF8.GetString(Convert.FromBase64String(resText));
                    }
                    if (options.Physical)
                    {
                        // A physical path is rewritten as the volume's drive letter followed by
                        // its virtual path, so the rest of the loop works on the virtual drive.
                        resText = app.Rentevia.Core.RenteviaSettings.VolumeSettings.DriveLetter
                                  + app.Rentevia.FileSystemService.GetVirtualPath(resText);
                    }

                    try
                    {
                        // This is checked before decrypting, and one existing folder is enough to
                        // make dirsAffected true.
                        dirsAffected |= Fenvivia.Common.IO.Directory.Exists(resText);

                        if (options.NameForFile)
                        {
                            // This only starts a progress window. A policy that requires filename
                            // encryption raises a PolicyException here, which the general catch
                            // below shows.
                            DecryptNameForFile(app, resText);
                        }
                        else
                        {
                            app.Rentevia.FileSystemService.DecryptItem(resText);
                            IntPtr toRefresh;
                            // The item's shell ID list is looked up and the shell is told to
                            // update that item, flushing the notice at once, so Explorer redraws
                            // it.
                            GeneralNative.SHParseDisplayName(resText, IntPtr.Zero, out toRefresh, 0, IntPtr.Zero);
                            GeneralNative.SHChangeNotify((uint)ShellChangeNotifyEventID.SHCNE_UPDATEITEM, (uint)ShellAttributesRefreshFlags.SHCNF_FLUSH, toRefresh, IntPtr.Zero);
                        }
                    }
                    catch (CryptDirectoryFailedDetailedException e)
                    {
                        hasError = true;
                        // Detailed failures carry their own title, reason and recovery hint, shown
                        // together in one window.
                        MessageWindow.Show(e.FailureReason + Environment.NewLine + e.RecoverySuggestion, e.Title, SecToolkit.SecDialogIcon.Error);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        hasError = true;
                        // Access errors name the file and the e-mail of the signed-in user.
                        MessageWindow.Show(string.Format(SecStrings.MSG_YouDontHavePermissionToAccessXSignedInAsX, Fenvivia.Common.IO.Path.GetFileName(resText), app.Rentevia.Core.CurrentUser.Email), SecStrings.MSG_ErrorDuringDecryption, SecToolkit.SecDialogIcon.Error);
                    }
                    catch (Exception e)
                    {
                        hasError = true;
                        MessageWindow.Show(e.Message, SecStrings.LAB_RenteviaError, SecToolkit.SecDialogIcon.Error);
                    }
                }

                // No summary is shown for name-only decryption or when dialogs are suppressed.
                // Both branches below need an error-free run and differ only in the message.
                if (dirsAffected && (!options.NameForFile && !options.SuppressDialog))
                {
                    if (vpaths.Count == 1)
                    {
                        if (!hasError)
                        {
                            MessageWindow.Show(string.Format(SecStrings.TEXT_DecryptionSuccessMessage, resText), SecStrings.LAB_DecryptionSuccessful, SecToolkit.SecDialogIcon.Info);
                        }
                    }
                    else
                    {
                        if (!hasError)
                        {
                            MessageWindow.Show(string.Format(SecStrings.TEXT_MultipleElementsDecryptionSuccessMessage), SecStrings.LAB_DecryptionSuccessful, SecToolkit.SecDialogIcon.Info);
                        }
                    }
                }
            }

            // This is also reached when the user declined or some items failed, since errors were
            // already reported in their own windows.
            return new ParsingResult(OpStatus.OpSucceeded);
        }

        private void DecryptNameForFile(RenteviaApp app, string virtualPath)
        {
            // Decrypting names is refused for users whose policy requires filename encryption.
            if (app.Rentevia.Core.CurrentUser.FilenameEncryptionRequired)
            {
                throw new PolicyException("filename encryption required by policy");
            }

            // The last argument false makes the operation decrypt names, where the encrypt handler
            // passes true.
            var operation = new CryptFilenamesDirectoryOperation(
                virtualPath,
                app.Rentevia,
                app.Rentevia.Core.CurrentUser.KeyHolders,
                false);

            // CheckBeginInvokeOnUI runs the window at once when already on the UI thread and
            // otherwise queues it, so from another thread this method returns without waiting for
            // the window.
            GalaSoft.MvvmLight.Threading.DispatcherHelper.CheckBeginInvokeOnUI(
                () =>
                {
                    new DirectoryOperationWindow().Show(operation, SecStrings.BUSY_DecryptingFilenameOfX);
                });
        }
    }
}
