/*
 * Key server error whose Message is overridden to return one fixed localized SecStrings text about
 * a resource requiring authentication.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AuthRequiredException : KeyServerException
    {
        public AuthRequiredException()
        {
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_InternalErrorTryAccessResourceRequiresAuth;
            }
        }
    }
}
