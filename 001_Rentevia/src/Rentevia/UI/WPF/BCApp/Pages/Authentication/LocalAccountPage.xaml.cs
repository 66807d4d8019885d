/*
 * Code-behind for the local account page. The user can pick an existing key file by dragging it
 * onto the page or through an open-file dialog. Both paths end by pushing the chosen path into the
 * view model's ExistingKeyFilePath. Drag-over feedback uses the same file check as the drop, so
 * only a single file with the local account extension shows as accepted.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Rentevia.Assets.Strings;
using Rentevia.Core.KeyServer;
using Ookii.Dialogs.Wpf;
using Fenvivia.Common;
using Fenvivia.Common.IO;

namespace Rentevia.UI.WPF.BCApp.Pages.Authentication
{
    public partial class LocalAccountPage : UserControl
    {
        public LocalAccountPage()
        {
            InitializeComponent();
        }

        private void OnExistingKeyPreviewDrop(object sender, DragEventArgs e)
        {
            var viewModel = DataContext as LocalAccountPageViewModel;
            if (viewModel == null) { return; }

            // A drop that fails the file check still calls OnNext, but with null.
            viewModel.ExistingKeyFilePath.OnNext(GetFilePathFromDragEventArgs(e));
        }

        private void OnExistingKeyPreviewDragOver(object sender, DragEventArgs e)
        {
            var filePath = GetFilePathFromDragEventArgs(e);
            // A rejected file gets no drop effect and is marked handled.
            if (filePath == null)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;

                return;
            }

            e.Effects = DragDropEffects.Move;
        }

        private string GetFilePathFromDragEventArgs(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) { return null; }

            var files = (string[]) e.Data.GetData(DataFormats.FileDrop);
            // Zero files or more than one give null; for example, dragging two key files at once
            // is rejected.
            if (files == null || files.Length != 1) { return null; }

            // A file whose name does not end with LOCAL_ACCOUNT_FILE_EXTENSION gives null.
            if (!files.First().CaseInsensitiveEndsWith(LocalKeyServer.LOCAL_ACCOUNT_FILE_EXTENSION)) { return null; }

            return files.First();
        }

        private async void OnExistingKeyFilePathSelectClicked(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is LocalAccountPageViewModel viewModel)) { return; }

            // The dialog opens in the user profile and allows a single selection. It filters on
            // *.bck and requires the chosen file to exist.
            var dlg = new VistaOpenFileDialog
            {
                InitialDirectory = Directory.GetSpecialDirectory(SpecialFolder.UserProfile),
                RestoreDirectory = true,
                Filter = "Rentevia key files (*.bck)|*.bck",
                Multiselect = false,
                Title = SecStrings.LAB_OpenDotBcKeyFile,
                CheckFileExists = true,
                DereferenceLinks = true,
                AddExtension = true,
                DefaultExt = LocalKeyServer.LOCAL_ACCOUNT_FILE_EXTENSION
            };

            await Task.Delay(500); // to fix visual artifact with ookii dialog
            // Cancelling or closing the dialog leaves the view model unchanged.
            if (dlg.ShowDialog() != true) { return; }

            viewModel.ExistingKeyFilePath.OnNext(dlg.FileName);
            e.Handled = true;
        }
    }
}
