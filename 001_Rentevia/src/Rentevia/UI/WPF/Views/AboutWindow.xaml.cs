using Rentevia.Assets.Strings;
using Rentevia.UI.ViewModels;
using Rentevia.UserInterface.ViewModel;
using Rentevia.UI.WPF.Views.Common;
using Fenvivia.Common.Helpers;
using System.ComponentModel;
using System.Windows;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : BaseWindow
    {
        /// <summary>
        /// The about window constructor.
        /// </summary>
        public AboutWindow()
        {
            this.InitializeComponent();
            this.copyrightLabel.Content = EnvironmentUtils.GetCopyright() + " " + SecStrings.LAB_AllRightsReserved;
            // The BaseWindow constructor subscribes its own Closing handler first, so both
            // handlers run on every close.
            this.Closing += this.AboutWindowClosing;
            // CanMinimize keeps the window a fixed size while still letting it be minimized.
            this.SetCustomTitleBar(this.wrapperGrid, this.borderWrapper, ResizeMode.CanMinimize);
        }

        /// <summary>
        /// Cancels the download process if needed.
        /// </summary>
        private void AboutWindowClosing(object sender, CancelEventArgs e)
        {
            var vm = this.DataContext as UpdateViewModel;
            if (vm != null)
            {
                // The user is asked only while a download is running; in every other state the
                // close goes ahead unprompted.
                if (vm.UpdateCheck == UpdateCheck.Downloading)
                {
                    if (MessageWindow.ShowQuestion(SecStrings.MSG_DoYouReallyCancelDownload, SecStrings.LAB_Rentevia))
                    {
                        if (vm.CancelDownloadCommand.CanExecute(null))
                        {
                            vm.CancelDownloadCommand.Execute(null);
                        }
                    }
                    else
                    {
                        // If the user declines, the download keeps running and this handler
                        // cancels the close.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// <see cref="INavigationReciever.Show"/>
        /// </summary>
        public override void Show(SecNavigationEventArgs args)
        {
            base.Show(args);

            var vm = this.DataContext as UpdateViewModel;
            if (vm != null)
            {
                // The update check runs only when the view model's CheckForUpdates flag is set,
                // but RaiseVersionChanged is called either way.
                if (vm.CheckForUpdates)
                {
                    vm.CheckForUpdate();
                }
                vm.RaiseVersionChanged();
            }
        }

        /// <summary>
        /// <see cref="INavigationReciever.OnNavigatedFrom"/>
        /// </summary>
        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();

            var vm = this.DataContext as UpdateViewModel;
            // Unlike closing, leaving the window cancels a download without asking whenever the
            // command allows it.
            if(vm != null && vm.CancelDownloadCommand.CanExecute(null))
            {
                vm.CancelDownloadCommand.Execute(null);
            }
        }
    }
}
