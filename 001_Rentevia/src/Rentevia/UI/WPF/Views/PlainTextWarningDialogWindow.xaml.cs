using System;
using System.Windows;
using Rentevia.Assets.Strings;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Asks what happens to a file that is about to be written unencrypted: protect it, or delete
    /// it. The app waits for the answer through the two events.
    /// </summary>
    public partial class PlainTextWarningDialogWindow : BaseDialogWindow
    {
        public PlainTextWarningDialogWindow(string fileName)
        {
            InitializeComponent();
            Title = SecStrings.DESC_FileIsNotEncrypted;
            FileNameText.Text = fileName;
            DescriptionText.Text = SecStrings.DESC_FileIsNotEncrypted;
            ProtectButton.Content = SecStrings.LAB_AutoEncryptFiles;
            DeleteButton.Content = SecStrings.LAB_Delete;
        }

        public event EventHandler OnProtectFileCompleted;

        public event EventHandler OnDeleteFileCompleted;

        private void ProtectClicked(object sender, RoutedEventArgs e)
        {
            OnProtectFileCompleted?.Invoke(this, EventArgs.Empty);
            Close();
        }

        private void DeleteClicked(object sender, RoutedEventArgs e)
        {
            OnDeleteFileCompleted?.Invoke(this, EventArgs.Empty);
            Close();
        }
    }
}
