using Fenvivia.Common.Helpers;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.UserInterface.ViewModel;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The about window's version and update state: asks the update feed whether a newer version
    /// is required.
    /// </summary>
    public class UpdateViewModel : RenteviaBaseViewModel
    {
        private UpdateCheck updateCheck = UpdateCheck.UpToDate;

        public UpdateViewModel()
        {
            CancelDownloadCommand = CreateRelayCommand(() => UpdateCheck = UpdateCheck.UpdateFound, () => UpdateCheck == UpdateCheck.Downloading);
        }

        public UpdateCheck UpdateCheck
        {
            get { return updateCheck; }
            set { Set(() => UpdateCheck, ref updateCheck, value); }
        }

        /// <summary>
        /// The user's setting, unless the .config turns automatic updates off.
        /// </summary>
        public bool CheckForUpdates => Settings.ApplicationSettings.CheckForUpdates && !Fenvivia.Common.Configuration.DisableAutomaticUpdates;

        public string Version => EnvironmentUtils.GetRenteviaVersion();

        public async void CheckForUpdate()
        {
            UpdateCheck = UpdateCheck.Checking;
            var updateInfo = await UpdateUtils.UpdateRequired(true);
            UpdateCheck = updateInfo == null ? UpdateCheck.UpToDate : UpdateCheck.UpdateFound;
        }

        public void RaiseVersionChanged()
        {
            RaisePropertyChanged(() => Version);
        }

        public RelayCommand CancelDownloadCommand { get; private set; }
    }
}
