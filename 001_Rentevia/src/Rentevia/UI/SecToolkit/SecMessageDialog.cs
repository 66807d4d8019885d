namespace Rentevia.UI.SecToolkit
{
	using System.Windows;
	using System.Windows.Input;

	using Assets.Strings;

	/// <summary>
	/// Represents a sporty MessageBox replacement, which supports various custom button commands.
	/// </summary>
	public class SecMessageDialog : SecUserDialogBase
	{
		/// <summary>
		/// Identifies <see cref="ButtonBar" />.
		/// </summary>
		public static readonly DependencyProperty ButtonBarProperty;

		/// <summary>
		/// Identifies the <see cref="OkCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OkCommandProperty;

		/// <summary>
		/// Identifies the <see cref="CancelCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CancelCommandProperty;

		/// <summary>
		/// Identifies the <see cref="YesCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty YesCommandProperty;

		/// <summary>
		/// Identifies the <see cref="NoCommand"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty NoCommandProperty;

		/// <summary>
		/// Identifies the <see cref="Command"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CommandProperty;

		/// <summary>
		/// Identifies the <see cref="GenericOneButtonLabel"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GenericOneButtonLabelProperty;

		/// <summary>
		/// Identifies the <see cref="OkButtonLabel"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OkButtonLabelProperty;

		/// <summary>
		/// Identifies the <see cref="CancelButtonLabel"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CancelButtonLabelProperty;

		/// <summary>
		/// Identifies the <see cref="OkCommandParameter"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty OkCommandParameterProperty;

		/// <summary>
		/// Identifies the <see cref="CancelCommandParameter"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CancelCommandParameterProperty;

		/// <summary>
		/// Initializes the <see cref="SecMessageDialog"/> class.
		/// </summary>
		static SecMessageDialog()
		{
			// None is the default bar; the GenericOneButtonLabel text is documented as the label
			// shown in that case.
			ButtonBarProperty = DependencyProperty.Register(nameof(ButtonBar), typeof(SecDialogButtonBar), typeof(SecMessageDialog), new PropertyMetadata(SecDialogButtonBar.None));
			OkCommandProperty = DependencyProperty.Register(nameof(OkCommand), typeof(ICommand), typeof(SecMessageDialog), new PropertyMetadata(null));
			CancelCommandProperty = DependencyProperty.Register(nameof(CancelCommand), typeof(ICommand), typeof(SecMessageDialog), new PropertyMetadata(null));
			YesCommandProperty = DependencyProperty.Register(nameof(YesCommand), typeof(ICommand), typeof(SecMessageDialog), new PropertyMetadata(null));
			NoCommandProperty = DependencyProperty.Register(nameof(NoCommand), typeof(ICommand), typeof(SecMessageDialog), new PropertyMetadata(null));
			// Command serves the single generic button, kept apart from the Ok, Cancel, Yes and No
			// commands.
			CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(SecMessageDialog), new PropertyMetadata(null));
			GenericOneButtonLabelProperty = DependencyProperty.Register(nameof(GenericOneButtonLabel), typeof(string), typeof(SecMessageDialog), new PropertyMetadata(null));
			// Ok and Cancel labels default to localized resource strings, read once when the class
			// is initialised, so a later culture change does not update these defaults.
			OkButtonLabelProperty = DependencyProperty.Register(nameof(OkButtonLabel), typeof(string), typeof(SecMessageDialog), new PropertyMetadata(SecStrings.LAB_Ok));
			CancelButtonLabelProperty = DependencyProperty.Register(nameof(CancelButtonLabel), typeof(string), typeof(SecMessageDialog), new PropertyMetadata(SecStrings.LAB_Cancel));
			OkCommandParameterProperty = DependencyProperty.Register(nameof(OkCommandParameter), typeof(object), typeof(SecMessageDialog), new PropertyMetadata(null));
			CancelCommandParameterProperty = DependencyProperty.Register(nameof(CancelCommandParameter), typeof(object), typeof(SecMessageDialog), new PropertyMetadata(null));

			// Points the default style key at this type so the theme template decides which
			// buttons appear for each ButtonBar value.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SecMessageDialog), new FrameworkPropertyMetadata(typeof(SecMessageDialog)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SecMessageDialog"/> class.
		/// </summary>
		public SecMessageDialog()
		{
			// Binds Style to the resource keyed by this type, so a style swapped in at run time
			// replaces the current one.
			this.SetResourceReference(StyleProperty, typeof(SecMessageDialog));
		}

		/// <summary>
		/// Gets or sets the button bar.
		/// </summary>
		/// <value>
		/// The <see cref="SecDialogButtonBar" />.
		/// </value>
		public SecDialogButtonBar ButtonBar
		{
			get => (SecDialogButtonBar)this.GetValue(ButtonBarProperty);
			set => this.SetValue(ButtonBarProperty, value);
		}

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
		/// Gets or sets the yes command.
		/// </summary>
		/// <value>
		/// The yes command.
		/// </value>
		public ICommand YesCommand
		{
			get => (ICommand)this.GetValue(YesCommandProperty);
			set => this.SetValue(YesCommandProperty, value);
		}

		/// <summary>
		/// Gets or sets the no command.
		/// </summary>
		/// <value>
		/// The no command.
		/// </value>
		public ICommand NoCommand
		{
			get => (ICommand)this.GetValue(NoCommandProperty);
			set => this.SetValue(NoCommandProperty, value);
		}

		/// <summary>
		/// Gets or sets the command.
		/// </summary>
		/// <value>
		/// The command.
		/// </value>
		public ICommand Command
		{
			get => (ICommand)this.GetValue(CommandProperty);
			set => this.SetValue(CommandProperty, value);
		}

		/// <summary>
		/// Gets or sets the generic one button label the button which will be displayed when no button bar is selected.
		/// </summary>
		/// <value>
		/// The generic one button label.
		/// </value>
		public string GenericOneButtonLabel
		{
			get => (string)this.GetValue(GenericOneButtonLabelProperty);
			set => this.SetValue(GenericOneButtonLabelProperty, value);
		}

		/// <summary>
		/// Gets or sets the cancel button label.
		/// </summary>
		/// <value>
		/// The cancel button label.
		/// </value>
		public string CancelButtonLabel
		{
			get => (string)this.GetValue(CancelButtonLabelProperty);
			set => this.SetValue(CancelButtonLabelProperty, value);
		}

		/// <summary>
		/// Gets or sets the ok button label.
		/// </summary>
		/// <value>
		/// The ok button label.
		/// </value>
		public string OkButtonLabel
		{
			get => (string)this.GetValue(OkButtonLabelProperty);
			set => this.SetValue(OkButtonLabelProperty, value);
		}

		/// <summary>
		/// Gets or sets the ok command parameter.
		/// </summary>
		/// <value>
		/// The ok command parameter.
		/// </value>
		public object OkCommandParameter
		{
			get => this.GetValue(OkCommandParameterProperty);
			set => this.SetValue(OkCommandParameterProperty, value);
		}

		/// <summary>
		/// Gets or sets the cancel command parameter.
		/// </summary>
		/// <value>
		/// The cancel command parameter.
		/// </value>
		public object CancelCommandParameter
		{
			get => this.GetValue(CancelCommandParameterProperty);
			set => this.SetValue(CancelCommandParameterProperty, value);
		}
	}
}
