/*
 * Displays an error view for one item that failed during a bulk storage operation and passes the
 * user's choice back through a callback. ShowDialog stores the callback, fills the text and icon
 * fields from the error arguments, and then makes the control visible. Each of the four commands
 * hides the control again and calls the stored callback with Retry, Skip, SkipAll or Abort.
 * ShowDialog must run before any command fires, because the callback is only set there.
 */
using Rentevia.UI.SecToolkit;
using System;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Rentevia.Assets.Strings;
using System.Windows.Controls;
using System.Globalization;

namespace Rentevia.UI.WPF.Views
{
    public partial class FileAccessErrorDialog : SecDialogBase
    {
        /// <summary>
        /// ShowDialog sets this and both SetResultAndClose overloads invoke it. It is null until
        /// ShowDialog has run.
        /// </summary>
        private Action<BulkOperationErrorHandling> _secDialogCallback;

        public FileAccessErrorDialog()
        {
            this.InitializeComponent();
            TryAgainCommand = new RelayCommand(() => SetResultAndClose(BulkOperationErrorHandling.Retry));
            // Skip and SkipAll both use the bool overload: false maps to Skip and true maps to
            // SkipAll.
            SkipCommand = new RelayCommand(() => SetResultAndClose(false));
            SkipAllCommand = new RelayCommand(() => SetResultAndClose(true));
            CancelCommand = new RelayCommand(() => SetResultAndClose(BulkOperationErrorHandling.Abort));
        }

        public void ShowDialog<T>(FilesystemBulkOperationErrorArgs<T> args, Action<BulkOperationErrorHandling> handlingCallback) where T : StorageEntryInfoWithRootItem
        {
            _secDialogCallback = handlingCallback;
            ErrorText.Text = args.Exception.Message;
            ResponsibleItemIcon.Source = GetImageForStorageEntryInfo(args.ResponsibleItem);
            ResponsibleItemNameText.Text = args.ResponsibleItem.Name;
            ResponsibleItemTypeText.Text = GetTypeText(args.ResponsibleItem);
            ResponsibleItemSizeText.Text = GetSizeText(args.ResponsibleItem);
            ResponsibleItemLastModifiedText.Text = GetLastModifiedText(args.ResponsibleItem);
            LastModificationProcessText.Text = GetProcessText(args.ProcessName);
            // The process line collapses when GetProcessText returned null, which happens when no
            // process name was supplied, so the line takes up no layout space.
            if (String.IsNullOrWhiteSpace(LastModificationProcessText.Text))
            {
                LastModificationProcessText.Visibility = Visibility.Collapsed;
            }
            else
            {
                LastModificationProcessText.Visibility = Visibility.Visible;
            }
            this.Visibility = Visibility.Visible;
        }

        private string GetProcessText(string processName)
        {
            if (String.IsNullOrWhiteSpace(processName)) { return null; }
            return string.Format(SecStrings.DESC_OpenInX, processName);
        }

        private string GetLastModifiedText(StorageEntryInfoWithRootItem e)
        {
            // The invariant culture makes the date text the same whatever the user's regional
            // settings are.
            return string.Format(SecStrings.DESC_DateModifiedX, e.LastModified.ToString(CultureInfo.InvariantCulture));
        }

        private string GetSizeText(StorageEntryInfoWithRootItem e)
        {
            // Entries without an Id and directories get no size. A file with FileSize 2048 gets
            // LAB_SizeXBytes formatted with 2048.
            if (String.IsNullOrEmpty(e.Id)) { return null; }
            if (e.IsDirectory) { return null; }
            return string.Format(SecStrings.LAB_SizeXBytes, e.FileSize);
        }

        private string GetTypeText(StorageEntryInfoWithRootItem e)
        {
            // Entries without an Id get no type. Directories get the folder label, and files get
            // whatever NativeMethods.GetType returns for the Id.
            if (String.IsNullOrWhiteSpace(e.Id)) { return null; }
            if (e.IsDirectory) { return string.Format(SecStrings.LAB_TypeX, SecStrings.LAB_Folder); }

            return string.Format(SecStrings.LAB_TypeX, Fenvivia.Common.Net45.Helpers.NativeMethods.GetType(e.Id));
        }

        private BitmapSource GetImageForStorageEntryInfo(StorageEntryInfoWithRootItem e)
        {
            // Entries without an Id get no icon. Otherwise the native folder or file icon handle
            // for the Id is turned into a BitmapSource, and Int32Rect.Empty takes the whole icon.
            if (String.IsNullOrWhiteSpace(e.Id)) { return null; }
            if (e.IsDirectory) { return Imaging.CreateBitmapSourceFromHIcon(Fenvivia.Common.Net45.Helpers.NativeMethods.GetFolderIcon(e.Id, false).Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()); }
            return Imaging.CreateBitmapSourceFromHIcon(Fenvivia.Common.Net45.Helpers.NativeMethods.GetIcon(e.Id, false).Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        private void SetResultAndClose(BulkOperationErrorHandling result)
        {
            // The control is hidden before the callback runs. If the callback calls ShowDialog for
            // a next error straight away, that new content stays visible instead of being
            // collapsed afterwards.
            this.Visibility = Visibility.Collapsed;
            _secDialogCallback(result);
        }

        private void SetResultAndClose(bool result)
        {
            this.Visibility = Visibility.Collapsed;
            _secDialogCallback(result ? BulkOperationErrorHandling.SkipAll : BulkOperationErrorHandling.Skip);
        }
    }
}
