/*
 * Key-server exception for expired user keys; Message is overridden to return a fixed localized
 * string rather than any base message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class UsersKeyExpiredException : KeyServerException
    {
        public UsersKeyExpiredException()
            : base()
        {
        }

        public override string Message
        {
            get
            {
                var result = SecStrings.MSG_UserKeysExpired;
                return result;
            }
        }
    }
}
