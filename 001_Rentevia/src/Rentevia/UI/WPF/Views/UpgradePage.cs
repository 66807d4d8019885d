/*
 * Login-window page that only loads its markup and opts out of back navigation: IsBackVisible
 * always returns false, Back does nothing and BackVisibleChanged is never raised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Rentevia.UI.WPF.Views.Interfaces;

namespace Rentevia.UI.WPF.Views
{
    public partial class UpgradePage : ILoginWindowPage
    {
        public event EventHandler<EventArgs> BackVisibleChanged;

        public UpgradePage()
        {
            InitializeComponent();
        }

        public void Back()
        {
        }

        public bool IsBackVisible()
        {
            return false;
        }
    }
}
