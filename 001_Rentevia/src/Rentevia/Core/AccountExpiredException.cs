/*
 * Key server exception reporting an expired account through a localized message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AccountExpiredException : KeyServerException
    {
        public override string Message => SecStrings.MSG_AccountExpired;
    }
}
