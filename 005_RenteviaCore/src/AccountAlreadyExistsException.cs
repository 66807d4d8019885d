/*
 * Key server error for an email that is already registered; Message is overridden to return one
 * fixed localized SecStrings text.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountAlreadyExistsException : KeyServerException
    {
        public AccountAlreadyExistsException()
        {
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_EmailAlreadyRegisteredForBcAccount;
            }
        }
    }
}
