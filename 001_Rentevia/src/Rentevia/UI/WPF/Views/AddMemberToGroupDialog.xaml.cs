/*
 * Input dialog for adding a member to a group. Its text box validator accepts an entry only if it
 * is a well-formed email address and is not already a member of the group currently selected in
 * the GroupSettingsViewModel set as the DataContext.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.WPF.Views
{
    public partial class AddMemberToGroupDialog : SecInputDialog
    {
        #region Constructors

        public AddMemberToGroupDialog()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Validation

        private void ValidateMemberEmail(object sender, SecTextBoxValidationEventArgs args)
        {
            // The format check runs first, so the view model is only asked about text that looks
            // like an email; each failed check sets its own message and returns early.
            if(!StringUtils.IsValidEmail(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_ProvideValidEmail;
                return;
            }

            if(this.GetViewModel().IsMemberInSelectedGroup(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_UserAlreadyMemberOfGroup;
                return;
            }

            args.Valid = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The "as" cast yields null for any other DataContext type, so the validator needs the
        /// dialog bound to a GroupSettingsViewModel.
        /// </summary>
        private GroupSettingsViewModel GetViewModel()
        {
            return this.DataContext as GroupSettingsViewModel;
        }

        #endregion
    }
}
