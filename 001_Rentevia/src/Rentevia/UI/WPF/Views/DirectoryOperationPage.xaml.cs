using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Lets a page decide which of its ok and cancel buttons are shown.
    /// </summary>
    public interface IDirectoryOperationPage
    {
        /// <summary>
        /// Returns whether the ok button should be visible
        /// </summary>
        bool IsOkVisible();

        /// <summary>
        /// Returns whether the cancel button should be visible
        /// </summary>
        bool IsCancelVisible();
    }
}
