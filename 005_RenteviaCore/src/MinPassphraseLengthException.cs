/*
 * A CoreException for a passphrase below the required minimum length, which the constructor
 * stores. The failure reason and recovery suggestion come from SecStrings.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class MinPassphraseLengthException : CoreException
    {
        readonly int minimumPassphraseLength;

        public MinPassphraseLengthException(int minPasswordLength)
        {
            this.minimumPassphraseLength = minPasswordLength;
        }

        public override string FailureReason => SecStrings.MSG_PasswordEnteredTooShort;

        public override string RecoverySuggestion => SecStrings.MSG_ProvideNewPasswordWithMinLength;
    }
}
