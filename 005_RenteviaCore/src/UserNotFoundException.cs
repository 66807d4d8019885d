/*
 * Key-server exception for a user that was not found; Message is overridden to return a fixed
 * localized string.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class UserNotFoundException : KeyServerException
    {
        public UserNotFoundException()
            : base()
        {
        }

        public override string Message
        {
            get
            {
                var result = SecStrings.MSG_UserNotFound;
                return result;
            }
        }
    }
}
