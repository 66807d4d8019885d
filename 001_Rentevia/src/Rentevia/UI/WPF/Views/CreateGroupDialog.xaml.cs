/*
 * Input dialog for naming a new group. Its validator rejects blank names and names that the
 * GroupSettingsViewModel in DataContext reports as already existing, and accepts everything else.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;
using Rentevia.UI.ViewModels;

namespace Rentevia.UI.WPF.Views
{
    public partial class CreateGroupDialog : SecInputDialog
    {
        #region Constructors

        public CreateGroupDialog()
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

            // Blank text is rejected before this call, so the view model only checks non-blank
            // names for duplicates.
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
