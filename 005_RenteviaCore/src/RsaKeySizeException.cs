/*
 * Reports an RSA private key of the wrong size. The constructor keeps the actual and desired bit
 * counts, and the two message properties format them into localized strings.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class RsaKeySizeException : SecDetailedException
    {
        private readonly int _actual;
        private readonly int _desired;

        public RsaKeySizeException(int actual, int desired)
        {
            _actual = actual;
            _desired = desired;
        }

        public override string FailureReason
        {
            get
            {
                // For example, an actual size of 1024 is placed into the first format argument of
                // the not-valid message.
                var result = string.Format(SecStrings.MSG_PrivateRsaKeyHasXBitWhichIsNotValid, _actual);

                return result;
            }
        }

        public override string RecoverySuggestion
        {
            get
            {
                var result = string.Format(SecStrings.MSG_EnterKeyWithXBit, _desired);

                return result;
            }
        }
    }
}
