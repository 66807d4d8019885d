/*
 * Error for a resource the current user may not access; both Title and FailureReason return fixed
 * localized SecStrings texts, not constructor arguments.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccessDeniedException : CoreException
    {
        public AccessDeniedException()
        {
        }

        public override string Title
        {
            get
            {
                return SecStrings.LAB_AccessDenied;
            }
        }

        public override string FailureReason
        {
            get
            {
                return SecStrings.MSG_YouDontHaveAccessToThisResource;
            }
        }
    }
}
