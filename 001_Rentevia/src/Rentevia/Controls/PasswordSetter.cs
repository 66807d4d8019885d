using System;
using System.Windows.Forms;

namespace RenteVia.Controls
{
    /// <summary>
    /// Tells whether a password is the one to check against.
    /// </summary>
    public delegate bool CheckPass(string password);

    public delegate void ShowPasswordChangedHandler(object sender, EventArgs e);

    /// <summary>
    /// Entry of a new password with a box that shows it in clear text.
    /// </summary>
    public class PasswordSetter : UserControl
    {
        private readonly TextBox txtbxNewPassword = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };
        private readonly CheckBox chkbxShowPassword = new CheckBox { Dock = DockStyle.Bottom };

        public PasswordSetter()
        {
            Controls.Add(txtbxNewPassword);
            Controls.Add(chkbxShowPassword);
            chkbxShowPassword.CheckedChanged += delegate
            {
                txtbxNewPassword.UseSystemPasswordChar = !chkbxShowPassword.Checked;
                ShowPasswordChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public event ShowPasswordChangedHandler ShowPasswordChanged;

        public string NewPassword
        {
            get { return txtbxNewPassword.Text; }
            set { txtbxNewPassword.Text = value; }
        }

        public bool ShowPassword
        {
            get { return chkbxShowPassword.Checked; }
            set { chkbxShowPassword.Checked = value; }
        }
    }
}
