/*
 * Key server exception whose message is localized text for an email already registered.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountAlreadyExistsException : KeyServerException
    {
        public override string Message => SecStrings.MSG_EmailAlreadyRegisteredForBcAccount;
    }
}
