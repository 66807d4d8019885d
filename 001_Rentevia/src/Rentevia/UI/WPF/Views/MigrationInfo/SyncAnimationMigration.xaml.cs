/*
 * Control with seven string dependency properties that hold icon paths and texts for the folder,
 * ready, sync and error states. Each property stays null until markup or a binding sets it. A
 * visibility handler runs the 'spin' storyboard only while the control is shown, using the same
 * start and stop logic as the provider sync state page.
 */
using System.Windows;

namespace Rentevia.UI.WPF.Views.MigrationInfo
{
    public partial class SyncAnimationMigration
    {

        #region DependencyProperties

        /// <summary>
        /// Each registration names the property, types it as string, makes this class the owner and
        /// defaults to null, so an unset path or text reads as null.
        /// </summary>
        public static readonly DependencyProperty FolderIconPathProperty = DependencyProperty.Register("FolderIconPath", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));
        public static readonly DependencyProperty ReadyIconPathProperty = DependencyProperty.Register("ReadyIconPath", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));
        public static readonly DependencyProperty SyncIconPathProperty = DependencyProperty.Register("SyncIconPath", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));
        public static readonly DependencyProperty ErrorIconPathProperty = DependencyProperty.Register("ErrorIconPath", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));
        /// <summary>
        /// The three text properties follow the same pattern as the four icon paths above them.
        /// </summary>
        public static readonly DependencyProperty ErrorTextProperty = DependencyProperty.Register("ErrorText", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));
        public static readonly DependencyProperty SyncTextProperty = DependencyProperty.Register("SyncText", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));
        public static readonly DependencyProperty ReadyTextProperty = DependencyProperty.Register("ReadyText", typeof(string), typeof(SyncAnimationMigration), new PropertyMetadata(null));

        /// <summary>
        /// The wrapper only calls GetValue and SetValue. WPF bindings and XAML attributes set the
        /// dependency property directly, so extra logic added here would be skipped for them.
        /// </summary>
        public string FolderIconPath
        {
            get { return (string)GetValue(FolderIconPathProperty); }
            set { SetValue(FolderIconPathProperty, value); }
        }

        public string ReadyIconPath
        {
            get { return (string)GetValue(ReadyIconPathProperty); }
            set { SetValue(ReadyIconPathProperty, value); }
        }

        public string SyncIconPath
        {
            get { return (string)GetValue(SyncIconPathProperty); }
            set { SetValue(SyncIconPathProperty, value); }
        }

        public string ErrorIconPath
        {
            get { return (string)GetValue(ErrorIconPathProperty); }
            set { SetValue(ErrorIconPathProperty, value); }
        }

        public string ErrorText
        {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        public string SyncText
        {
            get { return (string)GetValue(SyncTextProperty); }
            set { SetValue(SyncTextProperty, value); }
        }

        public string ReadyText
        {
            get { return (string)GetValue(ReadyTextProperty); }
            set { SetValue(ReadyTextProperty, value); }
        }

        #endregion

        /// <summary>
        /// InitializeComponent builds the markup-defined content, including any 'spin' resource
        /// that the visibility handler looks up.
        /// </summary>
        public SyncAnimationMigration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Begins the storyboard when the control becomes visible and stops it when hidden. If
        /// Resources holds no 'spin' storyboard, the method returns without effect.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var t = this.Resources["spin"] as System.Windows.Media.Animation.Storyboard;
            if (t == null) return;

            if ((bool)e.NewValue)
                t.Begin();
            else
                t.Stop();
        }
    }
}
