/*
 * User control built entirely from its XAML markup, with a constructor that does nothing beyond
 * loading that markup.
 */
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    ///     Interaction logic for GroupSettingsDialogs.xaml
    /// </summary>
    public partial class GroupSettingsDialogs : UserControl
    {
        #region Constructors

        public GroupSettingsDialogs()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
