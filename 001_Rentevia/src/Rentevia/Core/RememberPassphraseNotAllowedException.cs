/*
 * Raised when storing the passphrase is forbidden. It overrides the failure reason and the
 * recovery suggestion with fixed localized strings.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class RememberPassphraseNotAllowedException : CoreException
    {
		public RememberPassphraseNotAllowedException()
		{
		}

		public override string FailureReason => SecStrings.MSG_PasswordStoreForbidden;
		public override string RecoverySuggestion => SecStrings.MSG_PleaseUnselectRememberPasswordRetry;
	}
}
