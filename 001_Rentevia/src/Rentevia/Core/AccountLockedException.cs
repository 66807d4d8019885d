/*
 * Key server exception reporting a locked account through a localized message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountLockedException : KeyServerException
    {
        public override string Message => SecStrings.MSG_AccountLocked;
    }
}
