/*
 * Restriction violation whose title is always the manage-permissions-not-possible label; callers
 * give the failure reason and an optional recovery suggestion, which defaults to null.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class ManagePermissionsRestrictionViolationException : ProviderRestrictionViolationException
    {
        public ManagePermissionsRestrictionViolationException(string failureReason, string recoverySuggestion = null) 
			: base(SecStrings.LAB_ManagePermissionsNotPossible, failureReason, recoverySuggestion)
        {
        }
    }
}
