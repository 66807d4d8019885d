/*
 * Drives a tutorial window placed at the right edge of the screen, whose task list opens tasks. It
 * reads a TutorialViewModel from DataContext: on deactivation it copies AlwaysOnTop into Topmost,
 * and on a list selection it tracks the choice and runs the model's OpenTask command.
 */
namespace Rentevia.UI.WPF.Views
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Analytics;
    using Fenvivia.Common.Analytics;
    using ViewModels;

    /// <summary>
    /// Interaction logic for TutorialWindow.xaml
    /// </summary>
    public partial class TutorialWindow : BaseWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TutorialWindow" /> class.
        /// </summary>
        public TutorialWindow()
        {
            this.InitializeComponent();
            this.SetCustomTitleBar(grdBorder, brder, ResizeMode.CanMinimize);
        }

        protected override void OnDeactivated(EventArgs e)
        {
            TutorialViewModel vm = (TutorialViewModel)this.DataContext;

            if (vm != null)
            {
                // Topmost is refreshed from the model each time the window loses focus, so it
                // stays above other windows only while AlwaysOnTop is set.
                this.Topmost = vm.AlwaysOnTop;
            }

            base.OnDeactivated(e);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            Rect workArea = SystemParameters.WorkArea;

            // Centered vertically and flush with the work area's right edge, e.g. a 600-high
            // window in a 1040-high area gets Top 220.
            this.Top = (workArea.Height - this.Height) / 2;
            this.Left = workArea.Right - this.Width;
        }

        void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TutorialViewModel vm = (TutorialViewModel)this.DataContext;
            TutorialTaskViewModel task = this.lbxTasks.SelectedItem as TutorialTaskViewModel;

            if (vm.OpenTask.CanExecute(task))
            {
                // When no pair holds this task, the default pair's Value is null and tracking is
                // skipped.
                var tutorial = vm.TutorialTasks.FirstOrDefault(x => x.Value == task);

                if (tutorial.Value != null)
                {
                    Activity.TrackAlways(new TutorialWindowSelectedActivity(tutorial.Key));
                }

                vm.OpenTask.Execute(task);
            }

            // Clearing lets the same task be picked again; setting null raises this handler once
            // more, with a null task passed to CanExecute.
            this.lbxTasks.SelectedItem = null;
        }
    }
}
