/*
 * Restriction violation whose title is always the encryption-not-possible label; callers give the
 * failure reason and an optional recovery suggestion, which defaults to null.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class EncryptionRestrictionViolationException : ProviderRestrictionViolationException
    {
        public EncryptionRestrictionViolationException(string failureReason, string recoverySuggestion = null) 
			: base(SecStrings.LAB_EncryptionNotPossible, failureReason, recoverySuggestion)
        {
        }
    }
}
