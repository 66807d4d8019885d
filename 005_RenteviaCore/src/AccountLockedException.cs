/*
 * Key server error for a locked account; Message is overridden to return one fixed localized
 * SecStrings text.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountLockedException : KeyServerException
    {
        public AccountLockedException()
        {
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_AccountLocked;
            }
        }
    }
}
