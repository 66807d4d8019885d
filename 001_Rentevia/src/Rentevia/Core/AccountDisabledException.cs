/*
 * Key server exception reporting a disabled account through a localized message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountDisabledException: KeyServerException
    {
        public override string Message => SecStrings.MSG_AccountDisabled;
    }
}
