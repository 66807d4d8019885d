/*
 * Key server error for an account not yet verified; Message is overridden to return one fixed
 * localized SecStrings text.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountNotVerifiedException : KeyServerException
    {
        public AccountNotVerifiedException()
        {
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_ACCOUNT_NotVerified;
            }
        }
    }
}
