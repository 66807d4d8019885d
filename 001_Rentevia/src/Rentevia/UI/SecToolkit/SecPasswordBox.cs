namespace Rentevia.UI.SecToolkit
{
	using System;
	using System.Globalization;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	/// <summary>
	/// Represents a password box with advanced features like integrated validation feedback and masking.
	/// </summary>
	/// <seealso cref="Rentevia.UI.SecToolkit.SecTextBox" />
	public class SecPasswordBox : SecTextBox
	{
		/// <summary>
		/// True while the reveal button is held; every password change then shows clear text
		/// instead of bullets.
		/// </summary>
		private bool togglePassword;
		private Button revealButton;

		/// <summary>
		/// Identifies the <see cref="Numeric"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty NumericProperty;

		/// <summary>
		/// Identifies the <see cref="Password"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PasswordProperty;

		/// <summary>
		/// Identifies the <see cref="IsValidationActive"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsValidationActiveProperty;

		/// <summary>
		/// Identifies the <see cref="ResetPasswordOnVisibleChanged"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ResetPasswordOnVisibleChangedProperty;
		/// <summary>
		/// Backing delegates for the two public events, combined and removed through the
		/// compare-and-swap loops below.
		/// </summary>
		private EventHandler<SecPropertyChangedEventArgs<string>> passwordChanged;
		private EventHandler<SecPasswordBoxValidationEventArgs> validatePassword;

		/// <summary>
		/// Initializes the <see cref="SecPasswordBox"/> class.
		/// </summary>
		static SecPasswordBox()
		{
			NumericProperty = DependencyProperty.Register(nameof(Numeric), typeof(bool), typeof(SecPasswordBox), new PropertyMetadata(false));
			// Two-way binding by default, so edits flow back to a bound source; the change
			// callback masks the text and triggers validation.
			PasswordProperty = DependencyProperty.Register(nameof(Password), typeof(string), typeof(SecPasswordBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SecPasswordBox.OnPasswordPropertyChanged));
			IsValidationActiveProperty = DependencyProperty.Register(nameof(IsValidationActive), typeof(bool), typeof(SecPasswordBox), new PropertyMetadata(false));
			// Defaults to true, so the password is cleared each time the box becomes visible
			// unless the caller turns this off.
			ResetPasswordOnVisibleChangedProperty = DependencyProperty.Register(nameof(ResetPasswordOnVisibleChanged), typeof(bool), typeof(SecPasswordBox), new PropertyMetadata(true));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(SecPasswordBox), new FrameworkPropertyMetadata(typeof(SecPasswordBox)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SecPasswordBox"/> class.
		/// </summary>
		public SecPasswordBox()
		{
			// Starts from an empty Text so the masked text and the empty default Password agree in
			// length.
			this.Text = string.Empty;

			this.AcceptsTab = false;
			this.AcceptsReturn = false;

			this.SetResourceReference(StyleProperty, typeof(SecPasswordBox));

			// Pasting is redirected so clipboard text lands in Password rather than in the visible
			// masked Text.
			DataObject.AddPastingHandler(this, this.OnPaste);
			this.IsVisibleChanged += this.OnVisibleChanged;
			// The control subscribes to its own event, so every raised PasswordChanged re-masks
			// the text and re-validates.
			this.PasswordChanged += this.OnPasswordChanged;

			// Turning off the input method keeps composition windows from holding clear text
			// outside this control's handling.
			InputMethod.SetIsInputMethodEnabled(this, false);
		}

		/// <summary>
		/// Gets or sets a value indicating whether [numeric].
		/// </summary>
		/// <value>
		///   <c>true</c> if [numeric]; otherwise, <c>false</c>.
		/// </value>
		public bool Numeric
		{
			get => (bool)this.GetValue(NumericProperty);
			set => this.SetValue(NumericProperty, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether [reset password on visible changed].
		/// </summary>
		/// <value>
		///   <c>true</c> if [reset password on visible changed]; otherwise, <c>false</c>.
		/// </value>
		public bool ResetPasswordOnVisibleChanged
		{
			get => (bool)this.GetValue(ResetPasswordOnVisibleChangedProperty);
			set => this.SetValue(ResetPasswordOnVisibleChangedProperty, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is validation active.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is validation active; otherwise, <c>false</c>.
		/// </value>
		public bool IsValidationActive
		{
			get => (bool)this.GetValue(IsValidationActiveProperty);
			set => this.SetValue(IsValidationActiveProperty, value);
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Password
		{
			get => (string)this.GetValue(PasswordProperty);
			set
			{
				// A value longer than MaxLength is dropped silently, and the old password is kept.
				// A null value throws here, because Length is read before SetValue.
				if (this.MaxLength == 0 || value.Length <= this.MaxLength)
				{
					this.SetValue(PasswordProperty, value);
				}
			}
		}

		/// <summary>
		/// Replaces the password.
		/// </summary>
		/// <param name="newPassword">The new password.</param>
		public void ReplacePassword(string newPassword)
		{
			var oldPassword = this.Password;
			// When the setter rejects a value for length, the event below still reports
			// newPassword as current.
			this.Password = newPassword;
			// Raises the event directly as well, so subscribers can see the change twice: once
			// from the property callback and once here.
			this.OnPasswordChanged(newPassword, oldPassword);
		}

		/// <summary>
		/// Occurs when [password changed].
		/// </summary>
		public event EventHandler<SecPropertyChangedEventArgs<string>> PasswordChanged
		{
			add
			{
				EventHandler<SecPropertyChangedEventArgs<string>> handler;
				EventHandler<SecPropertyChangedEventArgs<string>> currentHandler = this.passwordChanged;
				// Lock-free add: the store only succeeds if the field still holds the delegate it
				// was built from; otherwise it retries.
				do
				{
					handler = currentHandler;
					EventHandler<SecPropertyChangedEventArgs<string>> combinedHandler = (EventHandler<SecPropertyChangedEventArgs<string>>)System.Delegate.Combine(handler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref this.passwordChanged, combinedHandler, handler);
				} while (currentHandler != handler);
			}

			remove
			{
				EventHandler<SecPropertyChangedEventArgs<string>> handler;
				EventHandler<SecPropertyChangedEventArgs<string>> currentHandler = this.passwordChanged;
				do
				{
					handler = currentHandler;
					EventHandler<SecPropertyChangedEventArgs<string>> removedHandler = (EventHandler<SecPropertyChangedEventArgs<string>>)System.Delegate.Remove(handler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref this.passwordChanged, removedHandler, handler);
				} while (currentHandler != handler);
			}
		}

		/// <summary>
		/// Occurs when [validate password].
		/// </summary>
		public event EventHandler<SecPasswordBoxValidationEventArgs> ValidatePassword
		{
			add
			{
				EventHandler<SecPasswordBoxValidationEventArgs> handler;
				EventHandler<SecPasswordBoxValidationEventArgs> currentHandler = this.validatePassword;
				do
				{
					handler = currentHandler;
					EventHandler<SecPasswordBoxValidationEventArgs> combinedHandler = (EventHandler<SecPasswordBoxValidationEventArgs>)System.Delegate.Combine(handler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref this.validatePassword, combinedHandler, handler);
				} while (currentHandler != handler);
			}

			remove
			{
				EventHandler<SecPasswordBoxValidationEventArgs> handler;
				EventHandler<SecPasswordBoxValidationEventArgs> currentHandler = this.validatePassword;
				do
				{
					handler = currentHandler;
					EventHandler<SecPasswordBoxValidationEventArgs> removedHandler = (EventHandler<SecPasswordBoxValidationEventArgs>)System.Delegate.Remove(handler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref this.validatePassword, removedHandler, handler);
				} while (currentHandler != handler);
			}
		}

		/// <summary>
		/// Called when [password changed].
		/// </summary>
		/// <param name="d">The <see cref="System.Windows.DependencyObject"/> on which
		/// the property has changed value.</param>
		/// <param name="e">Event data that is issued by any event that
		/// tracks changes to the effective value of this property.</param>
		private static void OnPasswordPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The callback is registered on this type only, so the type check guards against a
			// mismatched owner and nothing more.
			if (!(d is SecPasswordBox maskedTextBox))
			{
				return;
			}

			var newValue = e.NewValue as string;
			var oldValue = e.OldValue as string;

			// Routes through the public event, so the self-subscribed handler refreshes the mask
			// and validation after any Password change, bindings included.
			maskedTextBox.OnPasswordChanged(maskedTextBox, new SecPropertyChangedEventArgs<string>(nameof(Password), newValue, oldValue));
		}

		/// <summary>
		/// Called when [password changed].
		/// </summary>
		/// <param name="currentPassword">The current password.</param>
		/// <param name="oldPassword">The old password.</param>
		private void OnPasswordChanged(string currentPassword, string oldPassword)
		{
			// Event arguments are built fresh on every call; nothing is raised when no handler is
			// attached.
			this.passwordChanged?.Invoke(this, new SecPropertyChangedEventArgs<string>(nameof(Password), currentPassword, oldPassword));
		}

		/// <summary>
		/// Called when [password changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="SecPropertyChangedEventArgs{string}" /> instance containing the event data.</param>
		private void OnPasswordChanged(object sender, SecPropertyChangedEventArgs<string> args)
		{
			// Text is rebuilt on every change, either as clear text while revealed or as one
			// bullet per character.
			if (this.togglePassword)
			{
				this.Unmask();
			}
			else
			{
				this.Mask();
			}

			this.OnValidatePassword(sender, new SecPasswordBoxValidationEventArgs(args.NewValue));
		}

		/// <summary>
		/// Called when [validate password].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="SecPasswordBoxValidationEventArgs"/> instance containing the event data.</param>
		public void OnValidatePassword(object sender, SecPasswordBoxValidationEventArgs args)
		{
			// Validation runs only when a handler exists, a validation host is present and
			// IsValidationActive is true, which defaults to false.
			if (this.validatePassword != null && this.ValidationHost != null && this.IsValidationActive)
			{
				this.validatePassword(this, args);
				// Handlers first fill in the result in args, then the host reports it.
				this.ValidationHost.OnValidate(args, false);
			}
		}

		/// <summary>
		/// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Revalidation from the host reruns the full change path with an old value of null.
			// ValidationHost is used without a null check here.
			this.ValidationHost.Revalidate += this.OnPasswordChanged;

			this.revealButton = this.GetTemplateChild(UI.TemplateHelper.TemplateElementReveal) as Button;
			if (this.revealButton != null)
			{
				// Press reveals and release masks again, so the clear text is shown only while the
				// button is held. The preview events fire before the button handles the input.
				this.revealButton.PreviewTouchDown += this.OnMaskPasswordTouch;
				this.revealButton.PreviewMouseDown += this.OnMaskPasswordClick;
				this.revealButton.PreviewTouchUp += this.OnUnmaskPasswordTouch;
				this.revealButton.PreviewMouseUp += this.OnUnmaskPasswordClick;
			}
		}

		/// <summary>
		/// Called when [unmask password click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnMaskPasswordClick(object sender, MouseButtonEventArgs e)
		{
			this.Unmask();
		}

		/// <summary>
		/// Called when [mask password click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
		private void OnUnmaskPasswordClick(object sender, MouseButtonEventArgs e)
		{
			this.ShowMask();
		}

		/// <summary>
		/// Called when [unmask password touch].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="TouchEventArgs"/> instance containing the event data.</param>
		private void OnMaskPasswordTouch(object sender, TouchEventArgs e)
		{
			this.Unmask();
		}

		/// <summary>
		/// Called when [mask password touch].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="TouchEventArgs"/> instance containing the event data.</param>
		private void OnUnmaskPasswordTouch(object sender, TouchEventArgs e)
		{
			this.ShowMask();
		}

		/// <summary>
		/// Uncovers the password.
		/// </summary>
		private void Unmask()
		{
			// Replacing Text moves the caret, so it is saved and restored to keep editing at the
			// same position.
			int caretIndex = this.CaretIndex;

			this.togglePassword = true;
			// Text holds the clear password only while revealed; Password is always the source of
			// truth.
			this.Text = this.Password;

			this.AdjustCaret(caretIndex);
		}

		/// <summary>
		/// Covers the password.
		/// </summary>
		private void ShowMask()
		{
			this.togglePassword = false;

			this.Mask();
		}

		/// <summary>
		/// Sets the validation.
		/// </summary>
		/// <param name="args">The <see cref="SecPasswordBoxValidationEventArgs"/> instance containing the event data.</param>
		public void SetValidation(SecPasswordBoxValidationEventArgs args)
		{
			this.ValidationHost.OnValidate(args, false);
		}

		/// <summary>
		/// Called when [paste].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DataObjectPastingEventArgs" /> instance containing the event data.</param>
		private void OnPaste(object sender, DataObjectPastingEventArgs e)
		{
			// handle pasted text
			e.CancelCommand();

			// make sure data is present and of type text
			if (!e.SourceDataObject.GetDataPresent(DataFormats.Text, true))
			{
				return;
			}

			// get text and make sure it is not null, empty or whitespace
			string pastedText = e.SourceDataObject.GetData(DataFormats.Text) as string;
			if (string.IsNullOrWhiteSpace(pastedText))
			{
				return;
			}

			// remove linebreaks and trim text
			pastedText = pastedText.Replace("\r", string.Empty)
				.Replace("\n", string.Empty)
				.Replace("●", string.Empty)
				.Trim();

			// insert single text parts when pastedText in not empty
			if (this.Numeric)
			{
				// if paste is not numeric, ignore paste command
				if (Regex.IsMatch(pastedText, "^[0-9]+$"))
				{
					this.InsertTextAndCover(pastedText);
				}
			}
			else
			{
				this.InsertTextAndCover(pastedText);
			}
		}

		/// <summary>
		/// Called when [preview text input].
		/// </summary>
		/// <param name="args">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
		protected override void OnPreviewTextInput(TextCompositionEventArgs args)
		{
			// just allow numbers (in case this.Numeric is true) and append / insert text
			// caret is taken into account
			if (args.Text.Length == 1 && Convert.ToChar(args.Text) != 27)
			{
				if (this.Numeric)
				{
					// char.IsNumber also accepts non-ASCII digits, which the paste path rejects;
					// the two checks differ.
					if (char.IsNumber(Convert.ToChar(args.Text)))
					{
						this.InsertTextAndCover(args.Text);
					}
				}
				else
				{
					this.InsertTextAndCover(args.Text);
				}
			}

			// mark input as handled
			args.Handled = true;
		}

		/// <summary>
		/// Called when [preview key down].
		/// </summary>
		/// <param name="args">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
		protected override void OnPreviewKeyDown(KeyEventArgs args)
		{
			// Alt combinations arrive as Key.System, so the real key is read from SystemKey.
			Key key = args.Key == Key.System ? args.SystemKey : args.Key;

			switch (key)
			{
				case Key.Space:
					// Space is inserted here because it is handled as a key press in this path and
					// must reach Password, not the masked Text.
					this.InsertTextAndCover(" ");
					args.Handled = true;
					break;
				case Key.Back:
				case Key.Delete:
					// remove text when text is selected
					if (this.SelectionLength > 0)
					{
						// With a selection, Back and Delete both remove exactly the selected
						// range.
						this.RemoveText(this.SelectionStart, this.SelectionLength);
					}
					else if (key == Key.Delete)
					{
						if (this.CaretIndex < this.Text.Length)
						{
							this.RemoveText(this.CaretIndex, 1);
						}
					}
					else if (key == Key.Back)
					{
						if (this.CaretIndex > 0)
						{
							int caretIndex = this.CaretIndex;
							// The caret moves back by one unless it sat at the end of the text.
							if (this.CaretIndex > 0 && this.CaretIndex < this.Text.Length)
							{
								caretIndex--;
							}

							// Removes the character left of the caret; the guard above ensures an
							// index of 0 or more.
							this.RemoveText(this.CaretIndex - 1, 1);
							this.CaretIndex = caretIndex;
						}
					}

					args.Handled = true;
					break;
				// Escape is neither handled nor passed to the base, so the text box itself does
				// nothing with it.
				case Key.Escape:
					// intentionally removed base call
					break;
				default:
					base.OnPreviewKeyDown(args);
					break;
			}
		}

		/// <summary>
		/// Called when [visible changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (!(e.NewValue is bool))
			{
				return;
			}

			if ((bool)e.NewValue && this.ResetPasswordOnVisibleChanged)
			{
				// The change is reported with the old value before Password is cleared, so
				// listeners get the value being discarded.
				this.OnPasswordChanged(string.Empty, this.Password);

				this.Password = string.Empty;
				// Text is cleared as well because masking runs from the change event, which may
				// not reflect the final empty state.
				this.Text = string.Empty;
			}
		}

		/// <summary>
		/// Covers the text.
		/// </summary>
		/// <param name="text">The text to be inserted and covered.</param>
		private void InsertTextAndCover(string text)
		{
			// Trailing line breaks are removed so the password never ends with a newline.
			text = text.TrimEnd('\r', '\n');

			// remove text when text is selected
			if (this.SelectionLength > 0)
			{
				this.RemoveText(this.SelectionStart, this.SelectionLength);
			}

			foreach (char chr in text)
			{
				// Bullet characters are skipped, since they are the mask glyph and must never
				// enter Password.
				if (chr != '●')
				{
					int caretIndex = this.CaretIndex;
					// A null password becomes empty before Insert, which would otherwise throw.
					var oldPassword = this.Password ?? (this.Password = string.Empty);
					// One character at a time at the caret, each with its own change event; e.g.
					// pasting "ab" at caret 2 of "xyz" gives "xyaz" and then "xyabz".
					this.Password = this.Password.Insert(caretIndex, chr.ToString(CultureInfo.InvariantCulture));
					this.OnPasswordChanged(this.Password, oldPassword);
					caretIndex++;
					// The caret is set after the change event has rewritten Text, so it lands just
					// after the inserted character.
					this.CaretIndex = caretIndex;
				}
			}

			if (!string.IsNullOrEmpty(this.Text) && this.revealButton != null)
			{
				// The reveal button is shown once there is text, when the template provides the
				// reveal part.
				this.revealButton.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Adjusts the caret.
		/// </summary>
		/// <param name="caretIndex">Index of the caret.</param>
		private void AdjustCaret(int caretIndex)
		{
			this.CaretIndex = caretIndex;
		}

		/// <summary>
		/// Removes the text.
		/// </summary>
		/// <param name="removeIndex">Index of the remove.</param>
		/// <param name="removeLength">Length of the remove.</param>
		private void RemoveText(int removeIndex, int removeLength)
		{
			int caretIndex = this.CaretIndex;
			string oldPassword = this.Password;
			// Callers keep the range inside Password, since Remove throws when it runs past the
			// end.
			this.Password = this.Password.Remove(removeIndex, removeLength);
			this.OnPasswordChanged(this.Password, oldPassword);
			this.AdjustCaret(caretIndex);

			if (string.IsNullOrEmpty(this.Text) && this.revealButton != null)
			{
				// The reveal button, when the template provides it, is hidden once nothing is left
				// to reveal.
				this.revealButton.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Covers the content.
		/// </summary>
		private void Mask()
		{
			int caretIndex = this.CaretIndex;

			if (this.Password == null)
			{
				// Restores an empty password so Length can be read when a binding has pushed null.
				this.Password = string.Empty;
			}

			// One bullet per character, e.g. a 5-character password shows 5 bullets, so only the
			// length is visible.
			this.Text = new string('●', this.Password.Length);

			this.AdjustCaret(caretIndex);
		}

		/// <summary>
		/// Called when [validate password].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnPasswordChanged(object sender, System.EventArgs e)
		{
			// Adapts the validation host's Revalidate signature; the old value is null because it
			// is not known here.
			this.OnPasswordChanged(this, new SecPropertyChangedEventArgs<string>(nameof(Password), this.Password, null));
		}
	}
}
