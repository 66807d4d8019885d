using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using Rentevia.Core;
using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.Views;
using Rentevia.UI.WPF.Views.MigrationInfo;
using Rentevia.UI.WPF.Views.MigrationInfo.MigrationInfos;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// The main page once a session runs: it tells what is new since the version used before,
    /// one page at a time, and only shows when there is something to tell.
    /// </summary>
    public partial class MainWindow : BaseWindow
    {
        private List<AbstractMigrationPageControl> _pages = new List<AbstractMigrationPageControl>();
        private int _page;

        public MainWindow()
        {
            InitializeComponent();
            SetCustomTitleBar(MainGrid, XYZTitleBarBorder);
        }

        public override void Show(SecNavigationEventArgs args)
        {
            _pages = new AbstractMigrationPageControl[]
                {
                    new NonDecryptableFilenamesMigrationInfo(),
                    new OverlayIconIntroducedMigrationInfo(),
                    new ProviderSyncStateMigrationInfo(),
                    new ShareSecureLinksViaWhisplyMigrationInfo()
                }
                .Where(page => page.IsRequired())
                .OrderBy(page => page)
                .ToList();

            // From now on the pages compare against the version running now.
            DefaultRenteviaSettings.Instance.ApplicationSettings.CurrentVersion = EnvironmentUtils.GetRenteviaVersion();

            if (!_pages.Any())
            {
                return;
            }

            ShowPage(0);
            base.Show(args);
        }

        private void ShowPage(int index)
        {
            _page = index;
            PageHost.Content = _pages[index];
            NextButton.Visibility = index + 1 < _pages.Count ? Visibility.Visible : Visibility.Collapsed;
        }

        private void NextClicked(object sender, RoutedEventArgs e)
        {
            if (_page + 1 < _pages.Count)
            {
                ShowPage(_page + 1);
            }
        }

        private void CloseClicked(object sender, RoutedEventArgs e)
        {
            OnNavigatedFrom();
        }

        /// <summary>
        /// Brings an open Explorer window of the folder to the front; false when there is none.
        /// </summary>
        public static bool TryFocusIfTransientWindowExists(string directory, string windowTitle)
        {
            var found = IntPtr.Zero;
            EnumWindows((handle, parameter) =>
            {
                var title = new StringBuilder(512);
                GetWindowText(handle, title, title.Capacity);
                var text = title.ToString();
                if (text.Equals(windowTitle, StringComparison.OrdinalIgnoreCase) || text.Equals(directory, StringComparison.OrdinalIgnoreCase))
                {
                    found = handle;
                    return false;
                }

                return true;
            }, IntPtr.Zero);

            return found != IntPtr.Zero && SetForegroundWindow(found);
        }

        private delegate bool EnumWindowsProc(IntPtr handle, IntPtr parameter);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr parameter);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr handle, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr handle);
    }
}
