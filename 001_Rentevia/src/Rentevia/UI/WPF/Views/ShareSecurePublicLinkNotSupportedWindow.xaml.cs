/*
 * A small window whose view model is given the window's Close method, so the view model decides
 * when it closes, and whose mouse wheel scrolls the content sideways.
 */
using Rentevia.UI.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for ShareSecurePublicLinkNotSupportedWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ShareSecurePublicLinkNotSupportedWindow
    {
        public ShareSecurePublicLinkNotSupportedWindow()
        {
            InitializeComponent();
            DataContext = new ShareSecurePublicLinkNotSupportedViewModel(Close);
            SetCustomTitleBar(TitleBarGrid, TitleBar, ResizeMode.CanMinimize);
        }

        private void ScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A wheel notch up (Delta 120) moves the horizontal offset 120 units left, and a notch
            // down moves it right.
            this.ScrollViewer.ScrollToHorizontalOffset(this.ScrollViewer.ContentHorizontalOffset - e.Delta);
        }
    }
}
