/*
 * View model that lists the file paths access was denied to and offers a command that navigates to
 * permission management for one path. Files starts empty, or holds sample names in design mode.
 * Arriving with AccessDeniedNavigationArgs replaces Files with that argument's paths.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.CommandWpf;

namespace Rentevia.UI.ViewModels
{
    public class AccessDeniedViewModel : RenteviaBaseViewModel
    {
        private ObservableCollection<string> _files;
        private RelayCommand<string> _navigatePermissionsCommand;

        public AccessDeniedViewModel()
        {
            Files = new ObservableCollection<string>();

            if (DesignData.IsInDesignMode)
            {
                Files = new ObservableCollection<string>(new string[] { "Document.txt", "Archive.tar.gz"});
            }

            NavigatePermissionsCommand = CreateRelayCommand<string>(this.NavigatePermissions);
        }

        public ObservableCollection<string> Files
        {
            get { return _files; }
            // Set raises the property change, so bound views switch to each newly assigned
            // collection.
            set { this.Set(() => this.Files, ref _files, value); }
        }

        public RelayCommand<string> NavigatePermissionsCommand
        {
            get { return _navigatePermissionsCommand; }
            set { _navigatePermissionsCommand = value; }
        }

        public override void OnNavigatedTo(global::Rentevia.UI.ViewModels.SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);

            var accessDeniedNavigationArgs = args as AccessDeniedNavigationArgs;
            if (accessDeniedNavigationArgs != null)
            {
                // Builds a new collection copied from the list, so later changes to the argument's
                // list do not show here. Other kinds of navigation args leave Files as it was.
                Files = new ObservableCollection<string>(accessDeniedNavigationArgs.VirtualPaths);
            }
        }

        private void NavigatePermissions(string filePath)
        {
            // Each call builds fresh arguments for the given path and hands them to Navigate.
            Navigate(ManagePermissionNavigationArgs.Create(filePath));
        }
    }
}
