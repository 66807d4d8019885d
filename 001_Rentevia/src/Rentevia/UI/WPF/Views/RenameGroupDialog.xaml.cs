/*
 * Input dialog for entering a new group name. It validates with the same checks, in the same order
 * and with the same messages, as the group creation dialog, so both accept and reject the same
 * names.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views
{
    public partial class RenameGroupDialog : SecInputDialog
    {
        #region Constructors

        public RenameGroupDialog()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Validation

        private void ValidateGroupName(object sender, SecTextBoxValidationEventArgs args)
        {
            if(string.IsNullOrWhiteSpace(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_ProvideGroupName;
                return;
            }

            // Runs only for non-blank text. A name the GroupSettingsViewModel reports as existing
            // is refused with the group-already-exists message.
            if(this.GetViewModel().IsGroupNameAlreadyExisting(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_GroupAlreadyExists;
                return;
            }

            args.Valid = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The "as" cast yields null for any other DataContext type, so validation needs the dialog
        /// bound to a GroupSettingsViewModel.
        /// </summary>
        private GroupSettingsViewModel GetViewModel()
        {
            return this.DataContext as GroupSettingsViewModel;
        }

        #endregion
    }
}
