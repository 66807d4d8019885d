using System.ComponentModel;
using System.Windows;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// base window class used to ease wpf construction
    /// </summary>
    public class BaseDialogWindow : BaseWindow
    {
        /// <summary>
        /// constructor, sets topmost and centers the window on screen
        /// </summary>
        public BaseDialogWindow()
        {
            // Dialogs stay above other windows and open centered, whatever their owner is.
            this.Topmost = true;

            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// <see cref="BaseWindow.OnClosingWindow(object, CancelEventArgs)"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="cancelEventArgs"></param>
        protected override void OnClosingWindow(object sender, CancelEventArgs cancelEventArgs)
        {
            // Unlike BaseWindow, this neither cancels the close nor quits, so a dialog really
            // closes after its view model is told it was navigated away from.
            this.OnNavigatedFrom();
        }
    }
}
