/*
 * Code-behind for an input dialog that collects a first name. Its validation handler rejects null,
 * empty or whitespace-only text with the empty-name message and accepts anything else.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class ChangeFirstnameDialog : SecInputDialog
    {
        public ChangeFirstnameDialog()
        {
            InitializeComponent();
        }

        private void ValidateFirstname(object sender, SecTextBoxValidationEventArgs args)
        {
            if (string.IsNullOrWhiteSpace(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_FirstnameEmpty;
                return;
            }

            args.Valid = true;
        }
    }
}
