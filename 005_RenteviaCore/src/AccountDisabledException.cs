/*
 * Key server error for a disabled account; Message is overridden to return one fixed localized
 * SecStrings text.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountDisabledException : KeyServerException
    {
        public AccountDisabledException() 
        {
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_AccountDisabled;
            }
        }
    }
}
