/*
 * A help window with a custom title bar that can only be minimized, not resized. Its tutorial
 * command asks the legacy app object to navigate to the tutorial, with this window as the source.
 */
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views
{
    public partial class HelpWindow : BaseWindow
    {
        /// <summary>
        /// Registered with a null default, so XAML can bind to the command. The constructor then
        /// assigns the real command.
        /// </summary>
        public static readonly DependencyProperty NavigateToTutorialCommandProperty = DependencyProperty.Register(nameof(NavigateToTutorialCommand), typeof(RelayCommand), typeof(HelpWindow), new PropertyMetadata(null));

        public HelpWindow()
        {
            InitializeComponent();

            NavigateToTutorialCommand = new RelayCommand(() => App.LegacyRenteviaApp.Navigate(this, SecNavigationEventArgs.TutorialArgs));

            SetCustomTitleBar(titleBar, root, ResizeMode.CanMinimize);
        }

        public RelayCommand NavigateToTutorialCommand
        {
            get { return (RelayCommand)GetValue(NavigateToTutorialCommandProperty); }
            set { SetValue(NavigateToTutorialCommandProperty, value); }
        }

    }
}
