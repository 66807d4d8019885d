/*
 * Key server error for an expired account; Message is overridden to return one fixed localized
 * SecStrings text.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountExpiredException : KeyServerException
    {
        public AccountExpiredException()
        {
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_AccountExpired;
            }
        }
    }
}
