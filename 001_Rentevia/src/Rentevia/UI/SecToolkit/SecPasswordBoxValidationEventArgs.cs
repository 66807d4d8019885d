namespace Rentevia.UI.SecToolkit
{
	/// <summary>
	/// Describes event arguments to be used by the validation events of a <see cref="Rentevia.UI.SecToolkit.SecPasswordBox"/>.
	/// </summary>
	/// <seealso cref="Rentevia.UI.SecToolkit.SecValidationEventArgs" />
	public class SecPasswordBoxValidationEventArgs : SecValidationEventArgs
	{
		/// <summary>
		/// The password.
		/// </summary>
		public string Password;

		/// <summary>
		/// Initializes a new instance of the <see cref="SecPasswordBoxValidationEventArgs"/> class.
		/// </summary>
		/// <param name="password">The password.</param>
		public SecPasswordBoxValidationEventArgs(string password)
		{
			// The password is handed to validation handlers as plain text in a public field.
			this.Password = password;
		}
	}
}
