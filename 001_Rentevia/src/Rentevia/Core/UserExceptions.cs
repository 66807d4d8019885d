/*
 * Defines three exceptions for user lookup and unlocking failures, each with a localized text. The
 * two key server exceptions override Message with that text. The passphrase exception derives from
 * CoreException and overrides FailureReason instead.
 */
using Rentevia.Core.KeyServer;
using Newtonsoft.Json;

namespace Rentevia.Core
{
    public class UserNotFoundException : KeyServerException
    {
        public override string Message => Rentevia.Assets.Strings.SecStrings.MSG_UserNotFound;

        public UserNotFoundException()
        {
        }
    }
    public class UsersKeyExpiredException : KeyServerException
    {
        public override string Message => Rentevia.Assets.Strings.SecStrings.MSG_UserKeysExpired;

        public UsersKeyExpiredException()
        {
        }
    }
    public class WrongPassphraseException : CoreException
    {
        public override string FailureReason
        {
            get
            {
                return Rentevia.Assets.Strings.SecStrings.MSG_WrongPassword;
            }
        }

        public WrongPassphraseException()
        {
        }
    }
}
