/*
 * Migration info page that counts as required when the stored version is at most 2.2.423.322. It
 * runs its 'spin' storyboard only while the page is visible.
 */
using System;

namespace Rentevia.UI.WPF.Views.MigrationInfo.MigrationInfos
{
    public partial class ProviderSyncStateMigrationInfo : AbstractMigrationPageControl
    {
        public ProviderSyncStateMigrationInfo()
        {
            InitializeComponent();
        }

        

        /// <summary>
        /// Casting NewValue to bool relies on this handler receiving IsVisible changes. The handler
        /// does nothing if the resources hold no 'spin' storyboard.
        /// </summary>
        private void OnIsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var t = this.Resources["spin"] as System.Windows.Media.Animation.Storyboard;
            if (t == null) return;

            if ((bool)e.NewValue)
                t.Begin();
            else
                t.Stop();
        }

        public override Version LastVersionWithoutFeature
        {
            get
            {
                // This threshold matches the secure links page, so the two pages sort as equal.
                return new Version(2, 2, 423, 322);
            }
        }
    }
}
