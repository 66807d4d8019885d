using System.Windows;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views.Common;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// The settings: locations, groups, security, the account (or the local account's licence)
    /// and the advanced settings of the drive; the navigation names the page to show.
    /// </summary>
    public partial class SettingsWindow : BaseWindow
    {
        private readonly GroupSettingsViewModel _groupSettingsViewModel = new GroupSettingsViewModel();

        public SettingsWindow()
        {
            InitializeComponent();
            SetCustomTitleBar(MainGrid, XYZTitleBarBorder);

            ViewModel = new SettingsViewModel();
            DataContext = ViewModel;
            GroupsTab.DataContext = _groupSettingsViewModel;

            ViewModel.OperationFailed += (sender, args) => MessageWindow.Show(args.Description, args.Title, SecDialogIcon.Error);
            ViewModel.OperationSucceeded += (sender, args) => MessageWindow.Show(args.Description, Title, SecDialogIcon.Info);
            _groupSettingsViewModel.OperationFailed += (sender, args) => MessageWindow.Show(args.Description, args.Title, SecDialogIcon.Error);
            _groupSettingsViewModel.OperationSucceeded += (sender, args) => MessageWindow.Show(args.Description, Title, SecDialogIcon.Info);
        }

        public SettingsViewModel ViewModel { get; }

        public override void Show(SecNavigationEventArgs args)
        {
            _groupSettingsViewModel.OnNavigatedTo(args);
            base.Show(args);
        }

        public override void OnNavigatedFrom()
        {
            _groupSettingsViewModel.OnNavigatedFrom();
            base.OnNavigatedFrom();
        }
    }
}
