/*
 * A control that runs its rotateAnimation storyboard while a boolean property it watches is true
 * and stops the storyboard when that property turns false.
 */
using Rentevia.UI.WPF.Views.MigrationInfo;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Rentevia.UI.WPF.Views
{
    [ExcludeFromCodeCoverage]
    public partial class SyncIconPage : UserControl
    {
        public SyncIconPage()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Does nothing if the rotateAnimation resource is missing or is not a Storyboard,
            // since the as cast then yields null.
            var sb = Resources["rotateAnimation"] as Storyboard;
            if (sb == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                sb.Begin();
            }
            else
            {
                sb.Stop();
            }
        }
    }
}
