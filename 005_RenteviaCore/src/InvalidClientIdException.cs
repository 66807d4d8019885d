/*
 * Key-server exception whose overridden Message always returns the
 * SecStrings.MSG_YourBcVersionNotValidPleaseUpdate resource, whatever the base message holds.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class InvalidClientIdException : KeyServerException
    {
        public InvalidClientIdException()
        {

        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_YourBcVersionNotValidPleaseUpdate;
            }
        }
    }
}
