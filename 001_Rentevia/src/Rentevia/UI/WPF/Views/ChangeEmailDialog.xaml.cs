/*
 * Code-behind for an input dialog that collects an email address. Its validation handler marks the
 * text invalid with an error message unless StringUtils accepts it as an email, and valid
 * otherwise.
 */
using System.Windows.Controls;
using Rentevia.Assets.Strings;
using Rentevia.UI.SecToolkit;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.WPF.Views
{
    public partial class ChangeEmailDialog : SecInputDialog
    {
        public ChangeEmailDialog()
        {
            InitializeComponent();
        }

        private void ValidateEmail(object sender, SecTextBoxValidationEventArgs args)
        {
            if (!StringUtils.IsValidEmail(args.Text))
            {
                args.Valid = false;
                args.ValidationErrorText = SecStrings.MSG_ProvideValidEmail;
                return;
            }

            args.Valid = true;
        }
    }
}
