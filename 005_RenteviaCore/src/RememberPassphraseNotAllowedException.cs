/*
 * Reports that remembering the passphrase is refused. It carries no state, and its failure reason
 * and recovery suggestion are fixed localized strings read from SecStrings on each access.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class RememberPassphraseNotAllowedException : CoreException
    {
        public RememberPassphraseNotAllowedException()
        {
        }

        public override string FailureReason
        {
            get
            {
                var result = SecStrings.MSG_PasswordStoreForbidden;

                return result;
            }
        }

        public override string RecoverySuggestion
        {
            get
            {
                var result = SecStrings.MSG_PleaseUnselectRememberPasswordRetry;

                return result;
            }
        }
    }
}
