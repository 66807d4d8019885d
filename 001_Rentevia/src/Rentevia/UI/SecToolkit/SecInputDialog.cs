namespace Rentevia.UI.SecToolkit
{
	using System;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;

	/// <summary>
	/// Represents a dialog which asks the user for a text or password input.
	/// </summary>
	public class SecInputDialog : SecUserDialogBase
	{
		/// <summary>
		/// Identifies the <see cref="OkCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OkCommandProperty;

		/// <summary>
		/// Identifies the <see cref="CancelCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CancelCommandProperty;

		/// <summary>
		/// Identifies the <see cref="Watermark"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WatermarkProperty;

		/// <summary>
		/// Identifies the <see cref="InitalInputText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InitalInputTextProperty;

		/// <summary>
		/// Identifies the <see cref="IsPasswordInput"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsPasswordInputProperty;

		/// <summary>
		/// Identifies the <see cref="InputScope"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InputScopeProperty;

		/// <summary>
		/// The dialog frame of the template, found in OnApplyTemplate; without one the validation
		/// handlers leave the primary button alone.
		/// </summary>
		private SecDialogBase dialog;
		private SecTextBox textInputBox;
		private SecPasswordBox passwordInputBox;

		/// <summary>
		/// Backing delegate for the Validate event; it stays null until a handler is added, and
		/// OnValidate then skips both the call and the button update.
		/// </summary>
		private EventHandler<SecTextBoxValidationEventArgs> validate;
		private EventHandler<SecPasswordBoxValidationEventArgs> validatePassword;

		/// <summary>
		/// Initializes the <see cref="SecInputDialog"/> class.
		/// </summary>
		static SecInputDialog()
		{
			// OkCommand and CancelCommand are only held here for the template to bind; this class
			// never executes them.
			OkCommandProperty = DependencyProperty.Register(nameof(OkCommand), typeof(ICommand), typeof(SecInputDialog), new PropertyMetadata(null));
			CancelCommandProperty = DependencyProperty.Register(nameof(CancelCommand), typeof(ICommand), typeof(SecInputDialog), new PropertyMetadata(null));
			WatermarkProperty = DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(SecInputDialog), new PropertyMetadata(null));
			InitalInputTextProperty = DependencyProperty.Register(nameof(InitalInputText), typeof(string), typeof(SecInputDialog), new PropertyMetadata(null));
			// Defaults to false, so the text box rather than the password box receives the initial
			// text unless a caller opts in.
			IsPasswordInputProperty = DependencyProperty.Register(nameof(IsPasswordInput), typeof(bool), typeof(SecInputDialog), new PropertyMetadata(false));
			InputScopeProperty = DependencyProperty.Register(nameof(InputScope), typeof(InputScope), typeof(SecInputDialog), new PropertyMetadata(null));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(SecInputDialog), new FrameworkPropertyMetadata(typeof(SecInputDialog)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SecInputDialog"/> class.
		/// </summary>
		public SecInputDialog()
		{
			// Binds Style to the resource keyed by this type so the template carrying both input
			// boxes is applied.
			this.SetResourceReference(StyleProperty, typeof(SecInputDialog));
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is password input.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is password input; otherwise, <c>false</c>.
		/// </value>
		public bool IsPasswordInput
		{
			get => (bool)this.GetValue(IsPasswordInputProperty);
			set => this.SetValue(IsPasswordInputProperty, value);
		}

		/// <summary>
		/// Gets or sets the input scope.
		/// </summary>
		/// <value>
		/// The input scope.
		/// </value>
		public InputScope InputScope
		{
			get => (InputScope)this.GetValue(InputScopeProperty);
			set => this.SetValue(InputScopeProperty, value);
		}

		/// <summary>
		/// Gets or sets the inital input text.
		/// </summary>
		/// <value>
		/// The inital input text.
		/// </value>
		public string InitalInputText
		{
			get => (string)this.GetValue(InitalInputTextProperty);
			set => this.SetValue(InitalInputTextProperty, value);
		}

		/// <summary>
		/// Gets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Password => this.passwordInputBox?.Password;

		/// <summary>
		/// Gets or sets the ok command.
		/// </summary>
		/// <value>
		/// The ok command.
		/// </value>
		public ICommand OkCommand
		{
			get => (ICommand)this.GetValue(OkCommandProperty);
			set => this.SetValue(OkCommandProperty, value);
		}

		/// <summary>
		/// Gets or sets the cancel command.
		/// </summary>
		/// <value>
		/// The cancel command.
		/// </value>
		public ICommand CancelCommand
		{
			get => (ICommand)this.GetValue(CancelCommandProperty);
			set => this.SetValue(CancelCommandProperty, value);
		}

		/// <summary>
		/// Gets or sets the watermark.
		/// </summary>
		/// <value>
		/// The watermark.
		/// </value>
		public string Watermark
		{
			get => (string)this.GetValue(WatermarkProperty);
			set => this.SetValue(WatermarkProperty, value);
		}

		/// <summary>
		/// Occurs when [validate].
		/// </summary>
		public event EventHandler<SecTextBoxValidationEventArgs> Validate
		{
			add
			{
				EventHandler<SecTextBoxValidationEventArgs> handler;
				EventHandler<SecTextBoxValidationEventArgs> currentHandler = this.validate;
				// Lock-free add: the combined delegate is stored only if the field still holds the
				// value it was built from, otherwise the loop rebuilds from the newer value.
				do
				{
					handler = currentHandler;
					EventHandler<SecTextBoxValidationEventArgs> combinedHandler = (EventHandler<SecTextBoxValidationEventArgs>)System.Delegate.Combine(handler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref this.validate, combinedHandler, handler);
				} while (currentHandler != handler);
			}

			remove
			{
				EventHandler<SecTextBoxValidationEventArgs> handler;
				EventHandler<SecTextBoxValidationEventArgs> currentHandler = this.validate;
				// Same compare-and-swap loop as add; removing a handler that was never added
				// leaves the delegate unchanged and the loop ends after one pass.
				do
				{
					handler = currentHandler;
					EventHandler<SecTextBoxValidationEventArgs> removedHandler = (EventHandler<SecTextBoxValidationEventArgs>)System.Delegate.Remove(handler, value);
					currentHandler = System.Threading.Interlocked.CompareExchange(ref this.validate, removedHandler, handler);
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
				// Lock-free add for the password event, retried until no concurrent change has
				// happened between the read and the exchange.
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
		/// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.dialog = this.GetTemplateChild(UI.TemplateHelper.TemplateElementDialog) as SecDialogBase;

			// Both parts are looked up, so a template may carry the text box, the password box or
			// both; a missing part is skipped.
			this.textInputBox = this.GetTemplateChild(UI.TemplateHelper.TemplateElementTextBox) as SecTextBox;
			if (this.textInputBox != null)
			{
				this.textInputBox.ValidateText += this.OnValidate;
				this.textInputBox.IsVisibleChanged += this.OnVisibleChanged;
				// When both boxes exist, the password box is focused after this one and keeps the
				// focus; OnVisibleChanged later focuses the box that matches IsPasswordInput.
				this.textInputBox.Focus();
			}

			this.passwordInputBox = this.GetTemplateChild(UI.TemplateHelper.TemplateElementPasswordBox) as SecPasswordBox;
			if (this.passwordInputBox != null)
			{
				this.passwordInputBox.ValidatePassword += this.OnValidate;
				this.passwordInputBox.IsVisibleChanged += this.OnVisibleChanged;
				this.passwordInputBox.Focus();
			}
		}

		/// <summary>
		/// Called when [visible changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
		private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// SecPasswordBox derives from SecTextBox, so either box can be handled through the
			// same variable.
			SecTextBox inputBox = this.IsPasswordInput ? this.passwordInputBox : this.textInputBox;

			if (inputBox == null)
			{
				return;
			}

			// Runs on both show and hide, so the initial text is written back every time
			// visibility flips, overwriting whatever the user typed before.
			inputBox.Text = this.InitalInputText;

			if (!string.IsNullOrWhiteSpace(inputBox.Text))
			{
				// Selecting a non-blank prefill lets the first keystroke replace it instead of
				// appending to it.
				inputBox.SelectAll();
			}

			if ((bool)e.NewValue)
			{
				// Deferred to ContextIdle because focus set while the element is only just
				// becoming visible can be lost before layout finishes.
				this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
				{
					inputBox.Focus();
				}));
			}
		}

		/// <summary>
		/// Called when [validate].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="SecTextBoxValidationEventArgs" /> instance containing the event data.</param>
		private void OnValidate(object sender, SecTextBoxValidationEventArgs e)
		{
			var handler = this.validate;
			if (handler != null)
			{
				// Handlers set e.Valid, and that value is read right after they return to drive
				// the primary button.
				handler(this, e);

				// The button state only follows validation when a handler is attached; with none,
				// neither the call nor the button update happens.
				if (this.dialog != null)
				{
					this.dialog.IsPrimaryButtonEnabled = e.Valid;
				}
			}
		}

		/// <summary>
		/// Called when [validate password].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="SecPasswordBoxValidationEventArgs" /> instance containing the event data.</param>
		private void OnValidate(object sender, SecPasswordBoxValidationEventArgs e)
		{
			var handler = this.validatePassword;
			if (handler != null)
			{
				// Same flow as text validation: subscribers decide e.Valid, and the dialog's
				// primary button follows it.
				handler(this, e);

				if (this.dialog != null)
				{
					this.dialog.IsPrimaryButtonEnabled = e.Valid;
				}
			}
		}
	}
}
