/*
 * Restriction violation whose title is always the decryption-not-possible label; callers give the
 * failure reason and an optional recovery suggestion, which defaults to null.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class DecryptionRestrictionViolationException : ProviderRestrictionViolationException
    {
        public DecryptionRestrictionViolationException(string failureReason, string recoverySuggestion = null) 
			: base(SecStrings.LAB_DecryptionNotPossible, failureReason, recoverySuggestion)
        {
        }
    }
}
