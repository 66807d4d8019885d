/*
 * Password entry control with two template boxes, enter and re-enter. Each box raises
 * ValidatePassword; the handlers store the latest text in temp fields, check it, set the box's
 * Valid flag and error text, and raise IsValidChanged. The Password property is written, and
 * PasswordChanged raised, only from the re-enter handler once IsValidState confirms both entries.
 * Setting Password to null or whitespace from outside clears both boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Rentevia.Assets.Strings;

namespace Rentevia.UI.SecToolkit
{
	internal sealed class SecEnterPasswordControl : Control
	{
		/// <summary>
		/// Binds two-way by default, so an accepted password flows back to the binding source.
		/// </summary>
		public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(SecEnterPasswordControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));
		/// <summary>
		/// Defaults to 0, so by default any non-blank entry passes the length check.
		/// </summary>
		public static readonly DependencyProperty MinPasswordLengthProperty = DependencyProperty.Register("MinPasswordLength", typeof(int), typeof(SecEnterPasswordControl), new PropertyMetadata(0));
		public static readonly DependencyProperty EnterWatermarkProperty = DependencyProperty.Register("EnterWatermark", typeof(string), typeof(SecEnterPasswordControl), new PropertyMetadata(null));
		public static readonly DependencyProperty ReenterWatermarkProperty = DependencyProperty.Register("ReenterWatermark", typeof(string), typeof(SecEnterPasswordControl), new PropertyMetadata(null));
		public static readonly DependencyProperty ResetPasswordsOnVisibleChangedProperty = DependencyProperty.Register("ResetPasswordsOnVisibleChanged", typeof(bool), typeof(SecEnterPasswordControl), new PropertyMetadata(true));

		/// <summary>
		/// The last text seen from each box; IsValidState and the cross-checks between the handlers
		/// compare these two fields.
		/// </summary>
		private string tempEnterPassword;
		private string tempReenterPassword;
		private SecPasswordBox enterPasswordBox;
		private SecPasswordBox reenterPasswordBox;

		static SecEnterPasswordControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SecEnterPasswordControl), new FrameworkPropertyMetadata(typeof(SecEnterPasswordControl)));
		}

		private static void OnPasswordChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			SecEnterPasswordControl target = sender as SecEnterPasswordControl;
			if (target == null)
				return;

			// Clear previously entered password if the password was set to null or empty
			if (string.IsNullOrWhiteSpace(args.NewValue as string))
			{
			    if (target.enterPasswordBox != null && target.reenterPasswordBox != null)
                {
                    target.enterPasswordBox.ReplacePassword(string.Empty);
                    target.reenterPasswordBox.ReplacePassword(string.Empty);
                }
			}
		}

		public string Password
		{
			get { return (string)GetValue(PasswordProperty); }
			set { SetValue(PasswordProperty, value); }
		}

		public int MinPasswordLength
		{
			get { return (int)GetValue(MinPasswordLengthProperty); }
			set { SetValue(MinPasswordLengthProperty, value); }
		}

		public string EnterWatermark
		{
			get { return (string)GetValue(EnterWatermarkProperty); }
			set { SetValue(EnterWatermarkProperty, value); }
		}

		public string ReenterWatermark
		{
			get { return (string)GetValue(ReenterWatermarkProperty); }
			set { SetValue(ReenterWatermarkProperty, value); }
		}

		public bool ResetPasswordsOnVisibleChanged
		{
			get { return (bool)GetValue(ResetPasswordsOnVisibleChangedProperty); }
			set { SetValue(ResetPasswordsOnVisibleChangedProperty, value); }
		}

		public event EventHandler<SecPropertyChangedEventArgs<string>> PasswordChanged;
		public event EventHandler<SecPropertyChangedEventArgs<bool>> IsValidChanged;
		/// <summary>
		/// Callers pass the box's current Valid flag as the old value before they overwrite it.
		/// </summary>
		protected void OnIsValidChanged(bool newValue, bool oldValue)
		{
			if (this.IsValidChanged != null)
				this.IsValidChanged(this, new SecPropertyChangedEventArgs<bool>("IsValid", newValue, oldValue));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Unsubscribing from the previous parts first keeps a re-applied template from leaving
			// handlers on old boxes or subscribing twice.
			if (this.enterPasswordBox != null)
				this.enterPasswordBox.ValidatePassword -= OnEnterPasswordValidatePassword;

			if (this.reenterPasswordBox != null) {
				this.reenterPasswordBox.ValidatePassword -= OnReenterPasswordValidatePassword;
			}

			this.enterPasswordBox = this.GetTemplateChild("PART_EnterPasswordBox") as SecPasswordBox;
			if (this.enterPasswordBox != null)
				this.enterPasswordBox.ValidatePassword += OnEnterPasswordValidatePassword;

			this.reenterPasswordBox = this.GetTemplateChild("PART_ReenterPasswordBox") as SecPasswordBox;
			if (this.reenterPasswordBox != null)
				this.reenterPasswordBox.ValidatePassword += OnReenterPasswordValidatePassword;

			// The strength indicator is linked to the enter box only.
			SecPasswordStrengthIndicator passwordStrength = this.GetTemplateChild("PART_PasswordStrength") as SecPasswordStrengthIndicator;
			if (passwordStrength != null)
				passwordStrength.PasswordBox = enterPasswordBox;			
		}

		protected override void OnGotFocus(RoutedEventArgs e)
		{
			if (this.enterPasswordBox != null)
			{
				// ContextIdle lets the current focus change finish before focus is moved into the
				// enter box.
				this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, 
					new Action(
						delegate()
						{
							this.enterPasswordBox.Focus();
						}
				));
			}
			base.OnGotFocus(e);
		}

		private void OnEnterPasswordValidatePassword(object sender, SecPasswordBoxValidationEventArgs args)
		{
			// Stored before any check, so the re-enter handler compares against what was typed
			// even when it was rejected here.
			this.tempEnterPassword = args.Password;			
			
			if (string.IsNullOrWhiteSpace(args.Password))
			{
				this.OnIsValidChanged(false, args.Valid);
				args.Valid = false;
				args.ValidationErrorText = SecStrings.MSG_ProvidePassword;
				VisualStateManager.GoToState(this, "InvalidPassword", false);
				return;
			}

			// Trim only removes leading and trailing whitespace, so "pass word" passes while "
			// password" (trimmed length 8, raw length 9) is rejected.
			if (args.Password.Trim().Length < args.Password.Length)
			{
				this.OnIsValidChanged(false, args.Valid);
				args.Valid = false;
				args.ValidationErrorText = SecStrings.MSG_SpacesNotAllowed;
				VisualStateManager.GoToState(this, "InvalidPassword", false);
				return;
			}

			// With MinPasswordLength 8, "abc12" (length 5) fails and the message is formatted with
			// 8.
			if (args.Password.Length < this.MinPasswordLength)
			{
				this.OnIsValidChanged(false, args.Valid);
				args.Valid = false;
				args.ValidationErrorText = string.Format(SecStrings.MSG_ProvideNewPasswordWithMinLength, MinPasswordLength);
				VisualStateManager.GoToState(this, "InvalidPassword", false);
				return;
			}

		    VisualStateManager.GoToState(this, "ValidPassword", false);

			// Re-runs the re-enter box's validation against its stored text, so its error state
			// follows the new first entry.
			if (!string.IsNullOrWhiteSpace(this.tempReenterPassword))
			{
				this.reenterPasswordBox.OnValidatePassword(this.reenterPasswordBox, new SecPasswordBoxValidationEventArgs(this.tempReenterPassword));
				args.Valid = true;
			}
			// On a mismatch the enter box stays valid; IsValidChanged reports false and the error
			// is shown on the re-enter box.
			if (!string.IsNullOrWhiteSpace(this.tempReenterPassword) && !this.tempReenterPassword.Equals(this.tempEnterPassword))
			{
				this.OnIsValidChanged(false, args.Valid);
				return;
			}

			args.Valid = true;
		}

		/// <summary>
		/// True only when both entries are non-blank, both meet the minimum, and they are equal;
		/// "secret12"/"secret12" with minimum 8 passes, "secret12"/"secret13" fails.
		/// </summary>
		internal bool IsValidState()
		{
			if (string.IsNullOrWhiteSpace(this.tempEnterPassword) || string.IsNullOrWhiteSpace(this.tempReenterPassword))
				return false;

			if (this.tempEnterPassword.Length < this.MinPasswordLength || this.tempReenterPassword.Length < this.MinPasswordLength)
				return false;

			return (this.tempReenterPassword.Equals(this.tempEnterPassword));
		}

		private void OnReenterPasswordValidatePassword(object sender, SecPasswordBoxValidationEventArgs args)
		{
			// Captured before Password is overwritten so PasswordChanged can report the previous
			// value.
			var oldPassword = this.Password;
			this.tempReenterPassword = args.Password;
			// If the first box is blank, validity is reported false but this box's own Valid flag
			// and error text are left as they were.
			if (string.IsNullOrWhiteSpace(this.tempEnterPassword))
			{
				this.OnIsValidChanged(false, args.Valid);
				return;
			}

			// Mismatch is checked before IsValidState so the user gets the confirmation message
			// rather than a length error.
			if (!object.Equals(this.tempReenterPassword, this.tempEnterPassword))
			{
				this.OnIsValidChanged(false, args.Valid);
				args.Valid = false;
				args.ValidationErrorText = SecStrings.MSG_PasswordNEConfirmation;
				return;
			}
			var isValidState = IsValidState();
			this.OnIsValidChanged(isValidState, args.Valid);
			args.Valid = isValidState;
			if (!isValidState)
				return;

			// Set the actual password only in case of accepting the password
			this.Password = this.tempEnterPassword;
			// Raised only on acceptance, after the property (and any two-way binding) already
			// holds the new value.
			if (this.PasswordChanged != null)
				this.PasswordChanged(this, new SecPropertyChangedEventArgs<string>("Password", this.Password, oldPassword));
		}
	}
}
