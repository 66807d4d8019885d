/*
 * Window that shows a device code under a custom, non-resizable title bar. Closing is left to the
 * caller: the OK button only runs the callback passed to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class DeviceCodeWindow : BaseDialogWindow
    {
        private readonly Action _onClose;

        public DeviceCodeWindow(string deviceCode, Action onClose)
        {
            InitializeComponent();
            SetCustomTitleBar(this.CustomTitleBarGrid, this.CustomTitleBarBorder, ResizeMode.NoResize);

            _onClose = onClose;
            // Puts a space between characters so each is easy to read, e.g. "AB12" shows as "A B 1
            // 2".
            this.DeviceCode.Text = string.Join(" ", deviceCode.ToCharArray());
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Does not close the window itself, so nothing happens on OK unless the callback
            // closes it.
            _onClose();
        }
    }
}
