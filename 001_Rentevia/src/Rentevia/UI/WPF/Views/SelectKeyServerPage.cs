/*
 * Login-window page for choosing a key server. It switches between two panels, DescriptionPage and
 * LocalWarningPage, and opens file dialogs when its view model asks for them. The page listens to
 * PropertyChanged on whichever SelectKeyServerViewModel is its DataContext. When SelectedDialog
 * turns to OpenKeyFile or CreateKeyFile, it shows an open or save dialog and hands the chosen path
 * to the matching view model command. Back and the local-account button swap the panels and raise
 * BackVisibleChanged so the host can query IsBackVisible again, and becoming visible resets the
 * page to the description panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Rentevia.Assets.Strings;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views.Common;
using Rentevia.UI.WPF.Views.Interfaces;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Fenvivia.Common.IO;
using Rentevia.Core;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class SelectKeyServerPage : ILoginWindowPage
    {
        /// <summary>
        /// Raised with a null sender and empty args after each panel swap that can change what
        /// IsBackVisible returns.
        /// </summary>
        public event EventHandler<EventArgs> BackVisibleChanged;

        public SelectKeyServerPage()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
            IsVisibleChanged += OnIsVisibleChanged;

            // Called once by hand with the current DataContext as the new value, so a view model
            // already present when the handler is attached gets subscribed too.
            OnDataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, DataContext));
        }

        public void Back()
        {
            // On the description panel, back leaves the page through the view model's navigate
            // command with the "Login" target; on the warning panel it only returns to the
            // description panel.
            if (DescriptionPage.Visibility == Visibility.Visible)
            {
                ((SelectKeyServerViewModel)DataContext).NavigateCommand.Execute("Login");
            }
            else
            {
                DescriptionPage.Visibility = Visibility.Visible;
                LocalWarningPage.Visibility = Visibility.Collapsed;

                if (BackVisibleChanged != null)
                {
                    BackVisibleChanged(null, new EventArgs());
                }
            }
        }

        public bool IsBackVisible()
        {
            // Returns false only while both panels are collapsed.
            return LocalWarningPage.Visibility == Visibility.Visible || DescriptionPage.Visibility == Visibility.Visible;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Unsubscribing from the old view model stops a replaced view model from still opening
            // dialogs on this page.
            var current = args.OldValue as SelectKeyServerViewModel;

            if (current != null)
            {
                current.PropertyChanged -= OnViewModelPropertyChanged;
            }

            var next = args.NewValue as SelectKeyServerViewModel;

            if (next != null)
            {
                next.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Only a change to visible resets the panels, and hiding leaves them as they are. The
            // null checks cover the case where the named panels are not yet present.
            if (args.NewValue is bool)
            {
                if ((bool) args.NewValue == true)
                {
                    if (DescriptionPage != null)
                    {
                        DescriptionPage.Visibility = Visibility.Visible;
                    }

                    if (LocalWarningPage != null)
                    {
                        LocalWarningPage.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var viewModel = sender as SelectKeyServerViewModel;

            if (viewModel == null)
            {
                return;
            }

            if (args.PropertyName == "SelectedDialog")
            {
                if (viewModel.SelectedDialog == SelectKeyServerDialog.OpenKeyFile)
                {
                    var fileBrowserDialog = new OpenFileDialog();
                    fileBrowserDialog.Filter = Defaults.FileKeyFileTypes;

                    // CloseDialogs runs before the modal dialog is shown, and when the dialog does
                    // not return OK no command runs.
                    viewModel.CloseDialogs();

                    if (fileBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        viewModel.OpenLocalKeyServerCommand.Execute(fileBrowserDialog.FileName);
                    }
                }

                if (viewModel.SelectedDialog == SelectKeyServerDialog.CreateKeyFile)
                {
                    var fileBrowserDialog = new SaveFileDialog();
                    fileBrowserDialog.Filter = Defaults.FileKeyFileTypes;
                    // Overwrite prompting is off because the FileOk handler below rejects any
                    // existing file outright instead of offering to replace it.
                    fileBrowserDialog.OverwritePrompt = false;
                    fileBrowserDialog.FileOk += (o, eventArgs) =>
                    {
                        if (File.Exists(fileBrowserDialog.FileName))
                        {
                            MessageWindow.Show(
                                SecStrings.LAB_ThisKeyfileIsAlreadyExisting,
                                SecStrings.MSG_DeactivatedToPreventAccidentalDeletion,
                                SecDialogIcon.Error,
                                null
                                );
                            // Cancelling FileOk keeps the save dialog open so another name can be
                            // picked, so an existing path never reaches
                            // CreateLocalKeyServerCommand.
                            eventArgs.Cancel = true;
                        }
                    };

                    viewModel.CloseDialogs();

                    if (fileBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        viewModel.CreateLocalKeyServerCommand.Execute(fileBrowserDialog.FileName);
                    }
                }
            }
        }

        private void LocalAccountButtonClicked(object sender, RoutedEventArgs e)
        {
            // Swaps to the local-key warning panel, which keeps the back button visible, then
            // notifies listeners.
            DescriptionPage.Visibility = Visibility.Collapsed;
            LocalWarningPage.Visibility = Visibility.Visible;

            if (BackVisibleChanged != null)
            {
                BackVisibleChanged(null, new EventArgs());
            }
        }
    }
}
