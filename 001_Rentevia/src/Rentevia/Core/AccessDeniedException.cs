/*
 * Core exception for a refused resource, with a localized title and failure reason.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccessDeniedException : CoreException
    {
        public override string Title => SecStrings.LAB_AccessDenied;
        public override string FailureReason => SecStrings.MSG_YouDontHaveAccessToThisResource;
    }
}
