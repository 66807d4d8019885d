/*
 * Custom window title bar that draws its own minimize, maximize/restore and close buttons and
 * recolors itself as its host window gains or loses focus. The constructor hides or disables
 * buttons according to the resize mode. The host window is found only once the control has loaded,
 * and the button and color handlers all act through that stored window. On activation the bar uses
 * the primary brush with an accent border, and on deactivation a silver brush with a gray border,
 * with button text switched to black or white for contrast.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Rentevia.Assets.Strings;
using Rentevia.UI.WPF.Controls;
using Color = System.Drawing.Color;
using Control = System.Windows.Controls.Control;
using IWin32Window = System.Windows.Forms.IWin32Window;
using ResizeMode = System.Windows.ResizeMode;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using UserControl = System.Windows.Controls.UserControl;

namespace Rentevia.UI.WPF.Views.Common.Controls
{
    /// <summary>
    /// Interaction logic for TitleBar.xaml
    /// </summary>
    public partial class TitleBar : UserControl
    {
        /// <summary>
        /// Set in RootWindowLoaded; the click and activation handlers all depend on it having been
        /// set.
        /// </summary>
        private Window _window;

        public TitleBar(ResizeMode resizeMode, bool forceShowCloseButton)
        {
            this.DataContext = this;
            this.InitializeComponent();

            // NoResize hides every button, including close, which forceShowCloseButton can bring
            // back below. CanMinimize disables the restore button and hides maximize. Other modes
            // keep the XAML defaults.
            switch (resizeMode)
            {
                case ResizeMode.NoResize:
                    MinimizeButton.Visibility = Visibility.Collapsed;
                    MaxRestoreButton.Visibility = Visibility.Collapsed;
                    MaximizeButton.Visibility = Visibility.Collapsed;
                    CloseButton.Visibility = Visibility.Collapsed;
                    break;
                case ResizeMode.CanMinimize:
                    MaxRestoreButton.IsEnabled = false;
                    MaximizeButton.Visibility = Visibility.Collapsed;
                    break;
            }

            if (forceShowCloseButton)
            {
                CloseButton.Visibility = Visibility.Visible;
            }

            // The host window can only be found once the control is in a window's visual tree, so
            // the wiring waits for Loaded.
            this.Loaded += RootWindowLoaded;
        }

        private void SetColors(SolidColorBrush bg)
        {
            var fg = this.GetContrastingBlackOrWhite(bg);

            CurrentWindow.SetCurrentValue(ForegroundProperty, fg);
            CloseButton.SetCurrentValue(Control.ForegroundProperty, fg);
            MaximizeButton.SetCurrentValue(Control.ForegroundProperty, fg);
            MaxRestoreButton.SetCurrentValue(Control.ForegroundProperty, fg);
            MinimizeButton.SetCurrentValue(Control.ForegroundProperty, fg);
        }

        private SolidColorBrush GetContrastingBlackOrWhite(SolidColorBrush bg)
        {
            var threshold = 105; // range 0-255

            // http://www.w3.org/TR/AERT#color-contrast
            var brightness = Convert.ToInt32((bg.Color.R * 0.299) + (bg.Color.G * 0.587) + (bg.Color.B * 0.114));
 
            // Black is chosen when brightness exceeds 150. White (255,255,255) gives 255, and
            // 255-255=0 < 105, so the text is black. Pure red (255,0,0) gives 76, and 255-76=179,
            // so the text is white.
            return (255 - brightness < threshold) ? new SolidColorBrush(System.Windows.Media.Colors.Black) : new SolidColorBrush(System.Windows.Media.Colors.White);
        }

        private void MinimizeClicked(object sender, RoutedEventArgs e)
        {
            this._window.WindowState = WindowState.Minimized;
            this.UpdateWindowState();
        }

        private void MaxNormalClicked(object sender, RoutedEventArgs e)
        {
            if (this._window.WindowState == WindowState.Maximized)
            {
                this._window.WindowState = WindowState.Normal;
            }
            else
            {
                this._window.WindowState = WindowState.Maximized;
            }

            this.UpdateWindowState();
        }

        private void CloseClicked(object sender, RoutedEventArgs e)
        {
            this._window.Close();
        }

        /// <summary>
        /// After each call exactly one of the two maximize buttons is visible: MaximizeButton when
        /// the window is maximized, MaxRestoreButton otherwise.
        /// </summary>
        private void UpdateWindowState()
        {
            if (this._window.WindowState == WindowState.Maximized)
            {
                this.MaxRestoreButton.Visibility = Visibility.Collapsed;
                this.MaximizeButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.MaxRestoreButton.Visibility = Visibility.Visible;
                this.MaximizeButton.Visibility = Visibility.Collapsed;
            }
        }

        private void RootWindowLoaded(object sender, RoutedEventArgs e)
        {
            this._window = Window.GetWindow(this);
            // Caps the window height at the height a maximized window has on the primary screen.
            this._window.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;
            this._window.Deactivated += RootWindowDeactivated;
            this._window.Activated += RootWindowActivated;
        }

        private void RootWindowDeactivated(object sender, EventArgs e)
        {
            // FindResource throws if a key is missing. The host window must also contain an
            // element named XYZTitleBarBorder, or the border update fails on null.
            var inactiveColor = (SolidColorBrush)Application.Current.FindResource(SecColors.SECSillverB);
            MainBorder.SetCurrentValue(BackgroundProperty, inactiveColor);
            var border = (Border) this._window.FindName("XYZTitleBarBorder");
            border.SetCurrentValue(BorderBrushProperty, (SolidColorBrush)Application.Current.FindResource("SilverGray"));
            this.SetColors(inactiveColor);
        }

        private void RootWindowActivated(object sender, EventArgs e)
        {
            var activeColor = (SolidColorBrush)Application.Current.FindResource(SecColors.SECPrimaryBrush);
            MainBorder.SetCurrentValue(BackgroundProperty, activeColor);
            var border = (Border)this._window.FindName("XYZTitleBarBorder");
            border.SetCurrentValue(BorderBrushProperty, (SolidColorBrush)Application.Current.FindResource("SecAccentBrush"));
            this.SetColors(activeColor);
        }
    }
}
