/*
 * Code-behind for a user control that only loads its XAML and has no logic of its own.
 */
using Rentevia.Assets.Strings;
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for LocalAccountSettingsDialogs.xaml
    /// </summary>
    public partial class LocalAccountSettingsDialogs : UserControl
    {
        public LocalAccountSettingsDialogs()
        {
            InitializeComponent();
        }
    }
}
