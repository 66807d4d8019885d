/*
 * Key-server exception whose Message is overridden to return a fixed localized string about the
 * one-local-account-per-key-file limit.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class UserMaximumException : KeyServerException
    {
        public UserMaximumException()
            : base()
        {
        }

        public override string Message
        {
            get
            {
                var result = SecStrings.MSG_Only1LocalAccPerKeyFilePossible;
                return result;
            }
        }
    }
}
