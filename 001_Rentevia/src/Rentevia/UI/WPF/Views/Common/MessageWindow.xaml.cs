using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views.Common
{
    /// <summary>
    /// A modal message box of the app's style: a message, an optional description and its buttons.
    /// </summary>
    public partial class MessageWindow : BaseDialogWindow
    {
        private MessageWindow(string message, string title, string description)
        {
            InitializeComponent();
            Title = title;
            Dialog.Title = title;
            Dialog.Description = message;
            Dialog.Description2 = description;
        }

        /// <summary>
        /// A dialog with one button that runs command; the caller shows and closes it.
        /// </summary>
        public static MessageWindow CreateGenericDialog(string message, string title, SecDialogIcon icon, string buttonLabel, ICommand command, string description = null)
        {
            var window = new MessageWindow(message, title, description);
            window.Dialog.DialogIcon = icon;
            window.Dialog.ButtonBar = SecDialogButtonBar.None;
            window.Dialog.GenericOneButtonLabel = buttonLabel;
            window.Dialog.Command = new RelayCommand(() =>
            {
                command?.Execute(null);
                window.Close();
            });
            return window;
        }

        public static void Show(string message, string title, SecDialogIcon icon, string description = null)
        {
            CreateGenericDialog(message, title, icon, SecStrings.LAB_Ok, null, description).ShowDialog();
        }

        /// <summary>
        /// True when the user answers yes.
        /// </summary>
        public static bool ShowQuestion(string message, string title, string description = null, string yesLabel = null, string noLabel = null)
        {
            return Ask(message, title, description, SecDialogIcon.Info, yesLabel ?? SecStrings.LAB_Ok, noLabel ?? SecStrings.LAB_Cancel);
        }

        /// <summary>
        /// True when the user takes the suggested recovery (the first button).
        /// </summary>
        public static bool ShowWarning(string message, string title, string recoverySuggestion, string okLabel = null, string cancelLabel = null)
        {
            return Ask(message, title, recoverySuggestion, SecDialogIcon.Warning, okLabel ?? SecStrings.LAB_Ok, cancelLabel ?? SecStrings.LAB_Cancel);
        }

        private static bool Ask(string message, string title, string description, SecDialogIcon icon, string okLabel, string cancelLabel)
        {
            var answer = false;
            var window = new MessageWindow(message, title, description);
            window.Dialog.DialogIcon = icon;
            window.Dialog.ButtonBar = SecDialogButtonBar.OkCancel;
            window.Dialog.OkButtonLabel = okLabel;
            window.Dialog.CancelButtonLabel = cancelLabel;
            window.Dialog.OkCommand = new RelayCommand(() =>
            {
                answer = true;
                window.Close();
            });
            window.Dialog.CancelCommand = new RelayCommand(window.Close);
            window.ShowDialog();
            return answer;
        }
    }
}
