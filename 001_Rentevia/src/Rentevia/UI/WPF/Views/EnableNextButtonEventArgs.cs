using System;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// A wizard page tells whether its Next button may be clicked.
    /// </summary>
    public class EnableNextButtonEventArgs : EventArgs
    {
        public EnableNextButtonEventArgs(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; }
    }
}
