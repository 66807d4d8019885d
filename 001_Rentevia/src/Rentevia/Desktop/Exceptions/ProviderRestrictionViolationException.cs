/*
 * Abstract base for provider restriction violations that passes its title, failure reason and
 * optional recovery suggestion straight to the detailed exception base.
 */
using Rentevia.Core;

namespace Rentevia.Desktop.Exceptions
{
    public abstract class ProviderRestrictionViolationException : SecDetailedException
    {
        protected ProviderRestrictionViolationException(string title, string failureReason, string recoverySuggestion = null) 
			: base(title, failureReason, recoverySuggestion)
        {
        }
    }
}
