/*
 * Restriction violation built only from fixed resource strings for a read-only destination
 * directory, so callers pass no reason or suggestion.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class CreationRestrictionViolationException : ProviderRestrictionViolationException
    {
        public CreationRestrictionViolationException() : base(SecStrings.LAB_ReadonlyDirectory, SecStrings.DESC_DestinationDirectoryReadonly)
        {
        }
    }
}
