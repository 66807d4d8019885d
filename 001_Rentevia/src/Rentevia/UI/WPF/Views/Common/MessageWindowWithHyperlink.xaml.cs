using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views.Common
{
    /// <summary>
    /// A modal message box with a link to a web page that explains more.
    /// </summary>
    public partial class MessageWindowWithHyperlink : BaseDialogWindow
    {
        private bool _answer;

        private MessageWindowWithHyperlink(string message, string title, string description, string url, string linkText, SecDialogIcon icon, bool question)
        {
            InitializeComponent();
            Title = title;
            Dialog.Title = title;
            Dialog.Description = message;
            Dialog.Description2 = description;
            Dialog.DialogIcon = icon;
            Link.Uri = url;
            Link.Text = linkText;

            if (question)
            {
                Dialog.ButtonBar = SecDialogButtonBar.OkCancel;
                Dialog.OkCommand = new RelayCommand(() =>
                {
                    _answer = true;
                    Close();
                });
                Dialog.CancelCommand = new RelayCommand(Close);
            }
            else
            {
                Dialog.ButtonBar = SecDialogButtonBar.None;
                Dialog.GenericOneButtonLabel = SecStrings.LAB_Ok;
                Dialog.Command = new RelayCommand(Close);
            }
        }

        public static void ShowDialog(string message, string title, string description, string url, string linkText, SecDialogIcon icon)
        {
            new MessageWindowWithHyperlink(message, title, description, url, linkText, icon, false).ShowDialog();
        }

        public static void ShowInfoDialog(string message, string title, string description, string url, string linkText)
        {
            ShowDialog(message, title, description, url, linkText, SecDialogIcon.Info);
        }

        /// <summary>
        /// True when the user answers yes.
        /// </summary>
        public static bool ShowQuestion(string message, string title, string description, string url, string linkText)
        {
            var window = new MessageWindowWithHyperlink(message, title, description, url, linkText, SecDialogIcon.Info, true);
            window.ShowDialog();
            return window._answer;
        }
    }
}
