/*
 * Input dialog for changing a last name, whose validator accepts any text that is not null, empty
 * or whitespace only.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    ///     Interaction logic for ChangeLastnameDialog.xaml
    /// </summary>
    public partial class ChangeLastnameDialog : SecInputDialog
    {
        #region Constructors

        public ChangeLastnameDialog()
        {
            this.InitializeComponent();

            this.IsVisibleChanged += this.OnIsVisibleChanged;
        }

        #region Event Handlers

#pragma warning disable 1572,1573
        private void OnIsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
        }
#pragma warning restore 1572,1573

        #endregion

        #endregion

        #region Validation

        private void ValidateLastname(object sender, SecTextBoxValidationEventArgs args)
        {
            // Text such as "   " counts as empty and shows the empty-lastname message; any other
            // text is accepted, since no length or character check follows.
            if(string.IsNullOrWhiteSpace(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_LastnameEmpty;
                return;
            }

            args.Valid = true;
        }

        #endregion
    }
}
