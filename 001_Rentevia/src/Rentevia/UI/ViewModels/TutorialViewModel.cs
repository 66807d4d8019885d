using System.Collections.Generic;
using Fenvivia.Common;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.Assets.Strings;
using Rentevia.UI.WPF;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The tutorial window's steps, keyed by the step they record in the tutorial settings: opening
    /// a step opens the drive, or the help for the others.
    /// </summary>
    public class TutorialViewModel : RenteviaBaseViewModel
    {
        private bool alwaysOnTop = true;

        public TutorialViewModel()
        {
            var tutorialSettings = Settings.TutorialSettings;
            TutorialTasks = new Dictionary<string, TutorialTaskViewModel>
            {
                { nameof(tutorialSettings.DriveOpened), new TutorialTaskViewModel(nameof(tutorialSettings.DriveOpened), () => tutorialSettings.DriveOpened, () => App.LegacyRenteviaApp.OpenDrive()) },
                { nameof(tutorialSettings.FileEncrypted), new TutorialTaskViewModel(nameof(tutorialSettings.FileEncrypted), () => tutorialSettings.FileEncrypted, OpenHelp) },
                { nameof(tutorialSettings.EncryptedFileAdded), new TutorialTaskViewModel(nameof(tutorialSettings.EncryptedFileAdded), () => tutorialSettings.EncryptedFileAdded, OpenHelp) },
                { nameof(tutorialSettings.FileShared), new TutorialTaskViewModel(nameof(tutorialSettings.FileShared), () => tutorialSettings.FileShared, OpenHelp) },
            };
            // A step done elsewhere (e.g. the drive opened from the tray) shows as done here.
            tutorialSettings.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName != null && TutorialTasks.TryGetValue(args.PropertyName, out var task))
                {
                    task.RaisePropertyChanged(nameof(TutorialTaskViewModel.IsDone));
                }
            };
            OpenTask = CreateRelayCommand<TutorialTaskViewModel>(task => task.Open(), task => task != null);
        }

        public Dictionary<string, TutorialTaskViewModel> TutorialTasks { get; }

        public bool AlwaysOnTop
        {
            get { return alwaysOnTop; }
            set { Set(() => AlwaysOnTop, ref alwaysOnTop, value); }
        }

        public RelayCommand<TutorialTaskViewModel> OpenTask { get; private set; }

        private static void OpenHelp()
        {
            Launcher.LaunchWebsite(Internals.Url_Help_WIN);
        }
    }
}
