/*
 * Internal exception that keeps a details string, which Message appends after a fixed prefix; null
 * details leaves only the prefix.
 */
namespace Rentevia.Core
{
	public class InvalidEncryptedFilenameException : SecInternalException
	{
		private readonly string details;

        public InvalidEncryptedFilenameException (string details)
		{
			this.details = details;
		}

		public override string Message
		{
			get
			{
				return "Invalid encrypted filename. Details: " + details;
			}
		}
	}
}
