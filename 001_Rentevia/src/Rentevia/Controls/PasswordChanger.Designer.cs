namespace RenteVia.Controls
{
    partial class PasswordChanger
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordChanger));
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtbxPasswordUnlock = new System.Windows.Forms.TextBox();
            this.errorProviderNoValidPassword = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderValidPassword = new System.Windows.Forms.ErrorProvider(this.components);
            this.passwordSetter = new PasswordSetter();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderNoValidPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderValidPassword)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, ControlStringTable.Get(-760084592));
            this.lblPassword.Name = ControlStringTable.Get(-760084592);
            // 
            // txtbxPasswordUnlock
            // 
            resources.ApplyResources(this.txtbxPasswordUnlock, ControlStringTable.Get(-760084596));
            this.txtbxPasswordUnlock.Name = ControlStringTable.Get(-760084596);
            this.txtbxPasswordUnlock.UseSystemPasswordChar = true;
            this.txtbxPasswordUnlock.TextChanged += new System.EventHandler(this.txtbxPasswordUnlock_TextChanged);
            this.txtbxPasswordUnlock.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingStrongPassword);
            // 
            // errorProviderNoValidPassword
            // 
            this.errorProviderNoValidPassword.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderNoValidPassword.ContainerControl = this;
            resources.ApplyResources(this.errorProviderNoValidPassword, ControlStringTable.Get(-760084570));
            // 
            // errorProviderValidPassword
            // 
            this.errorProviderValidPassword.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderValidPassword.ContainerControl = this;
            resources.ApplyResources(this.errorProviderValidPassword, ControlStringTable.Get(-760084654));
            // 
            // passwordSetter
            // 
            this.passwordSetter.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.passwordSetter, ControlStringTable.Get(-760084660));
            this.passwordSetter.Name = ControlStringTable.Get(-760084660);
            this.passwordSetter.NewPassword = string.Empty;
            this.passwordSetter.ShowPassword = false;
            this.passwordSetter.ShowPasswordChanged += new ShowPasswordChangedHandler(this.chkbxShowPassword_CheckedChanged);
            // 
            // PasswordChanger
            // 
            resources.ApplyResources(this, ControlStringTable.Get(-760084633));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtbxPasswordUnlock);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.passwordSetter);
            this.Name = ControlStringTable.Get(-760084629);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderNoValidPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderValidPassword)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtbxPasswordUnlock;
        private System.Windows.Forms.ErrorProvider errorProviderNoValidPassword;
        private System.Windows.Forms.ErrorProvider errorProviderValidPassword;
        public PasswordSetter passwordSetter;
    }
}
