/*
 * A core exception that supplies fixed localized texts: a failure reason about a too-short
 * password and a suggestion to enter one of the minimum length.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class MinPassphraseLengthException : CoreException
	{
		public MinPassphraseLengthException()
		{
		}

		public override string FailureReason { get { return SecStrings.MSG_PasswordEnteredTooShort; } }
		public override string RecoverySuggestion { get { return SecStrings.MSG_ProvideNewPasswordWithMinLength; } }
	}
}
