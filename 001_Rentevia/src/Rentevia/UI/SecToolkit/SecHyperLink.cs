namespace Rentevia.UI.SecToolkit
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Navigation;

	using Fenvivia.Common;

	/// <summary>
	/// Represents a hyperlink control.
	/// </summary>
	/// <seealso cref="System.Windows.Controls.ContentControl" />
	public class SecHyperLink : ContentControl
	{
		/// <summary>
		/// Identifies the <see cref="Uri"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UriProperty;

		/// <summary>
		/// Identifies the <see cref="Text"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TextProperty;

		/// <summary>
		/// Identifies the <see cref="CommandProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CommandProperty;

		/// <summary>
		/// Identifies the <see cref="CommandParameterProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty;

		/// <summary>
		/// Initializes the <see cref="SecHyperLink"/> class.
		/// </summary>
		static SecHyperLink()
		{
			// Each property registers with a null default, so an unset Command leaves navigation
			// on the Uri path and an unset Uri is passed on as null.
			UriProperty = DependencyProperty.Register(nameof(Uri), typeof(string), typeof(SecHyperLink), new PropertyMetadata(null));
			TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(SecHyperLink), new PropertyMetadata(null));
			CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(SecHyperLink), new PropertyMetadata(null));
			CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(SecHyperLink), new PropertyMetadata(null));

			// Points the default style key at this type so the theme supplies a template
			// containing the hyperlink part looked up in OnApplyTemplate.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SecHyperLink), new FrameworkPropertyMetadata(typeof(SecHyperLink)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SecHyperLink"/> class.
		/// </summary>
		public SecHyperLink()
		{
			// Binds Style to the resource keyed by this type, so a style swapped in at run time
			// replaces the current one without recreating the control.
			this.SetResourceReference(StyleProperty, typeof(SecHyperLink));
		}

		/// <summary>
		/// Gets or sets the command parameter.
		/// </summary>
		/// <value>
		/// The command parameter.
		/// </value>
		public object CommandParameter
		{
			get => this.GetValue(CommandParameterProperty);
			set => this.SetValue(CommandParameterProperty, value);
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
		/// Gets or sets the text.
		/// </summary>
		/// <value>
		/// The text.
		/// </value>
		public string Text
		{
			get => (string)this.GetValue(TextProperty);
			set => this.SetValue(TextProperty, value);
		}

		/// <summary>
		/// Gets or sets the URI.
		/// </summary>
		/// <value>
		/// The URI.
		/// </value>
		public string Uri
		{
			get => (string)this.GetValue(UriProperty);
			set => this.SetValue(UriProperty, value);
		}

		/// <summary>
		/// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// A template without the hyperlink part leaves the control inert; no handler is
			// attached and nothing throws.
			if (this.GetTemplateChild(UI.TemplateHelper.TemplateElementHyperlink) is Hyperlink link)
			{
				// RequestNavigate is only raised when NavigateUri is set, so a fixed placeholder
				// is assigned; the real target is never taken from it.
				link.NavigateUri = new System.Uri("about:blank");
				link.RequestNavigate += this.OnRequestNavigation;
			}
		}

		/// <summary>
		/// Called when [request navigation].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="RequestNavigateEventArgs"/> instance containing the event data.</param>
		private void OnRequestNavigation(object sender, RequestNavigateEventArgs e)
		{
			// A bound Command takes precedence, and the Uri is ignored whenever one is present.
			if (this.Command != null)
			{
				this.Command.Execute(this.CommandParameter);
			}
			else
			{
				Launcher.LaunchWebsite(this.Uri);
			}

			// Marks the event handled so the placeholder address is never navigated to by the
			// hosting frame or window.
			e.Handled = true;
		}
	}
}
