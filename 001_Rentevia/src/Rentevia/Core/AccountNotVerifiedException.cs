/*
 * Key server exception reporting an unverified account through a localized message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountNotVerifiedException : KeyServerException
    {
        public override string Message => SecStrings.MSG_ACCOUNT_NotVerified;
    }
}
