/*
 * User control that asks for a password and checks it with a caller-supplied Check delegate when
 * the text box validates. The result is shown through two error providers, one for a wrong and one
 * for a right password, and read back through CorrectPassword and Error; the embedded
 * PasswordSetter's ShowPasswordChanged event toggles masking.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

namespace RenteVia.Controls
{
    public partial class PasswordChanger : UserControl
    {
        /// <summary>
        /// Signals to which password should be checked.
        /// </summary>
        public CheckPass Check;

        #region Constructors

        public PasswordChanger()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Check must be set before the text box validates, either here or through the public
        /// field.
        /// </summary>
        public PasswordChanger(CheckPass check)
        {
            InitializeComponent();

            Check = check;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether the entered password is correct
        /// </summary>
        public bool CorrectPassword
        {
            // passwordError is set on the first validation, so this is false until the box has
            // been validated once and while the wrong-password provider holds a message.
            get { return string.IsNullOrEmpty(errorProviderNoValidPassword.GetError(txtbxPasswordUnlock)) && passwordError; }
        }

        /// <summary>
        /// Returns an error message unless the password was validated as correct, otherwise an empty string
        /// </summary>
        public string Error
        {
            get
            {
                if (!passwordError)
                    return "Password is not correct";
                return errorProviderNoValidPassword.GetError(txtbxPasswordUnlock);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stays false until the first Validating event and is never reset, so later text edits
        /// keep the last result.
        /// </summary>
        bool passwordError;

        /// <summary>
        /// Checks the entered password with the Check delegate.
        /// </summary>
        private void ValidatingStrongPassword(object sender, CancelEventArgs e)
        {
            passwordError = true;
            if (Check != null)
            {
                if (Check(txtbxPasswordUnlock.Text))
                {
                    errorProviderValidPassword.SetError(txtbxPasswordUnlock, "That's correct!");
                    errorProviderNoValidPassword.SetError(txtbxPasswordUnlock, string.Empty);
                }
                else
                {
                    errorProviderNoValidPassword.SetError(txtbxPasswordUnlock, "Password is not correct");
                    errorProviderValidPassword.SetError(txtbxPasswordUnlock, string.Empty);
                }
            }
            else
            {
                throw new Exception("control.Check property must not be empty");
            }
        }

        #endregion

        #region Events

        private void chkbxShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            this.txtbxPasswordUnlock.UseSystemPasswordChar = !passwordSetter.ShowPassword;
        }

        private void txtbxPasswordUnlock_TextChanged(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
