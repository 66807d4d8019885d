/*
 * Key-server exception whose overridden Message always returns the
 * SecStrings.MSG_KeyFileIsNotValid resource, whatever the base holds.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class InvalidKeyFileException : KeyServerException
	{
		public InvalidKeyFileException ()
		{
        }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_KeyFileIsNotValid;
            }
        }
	}
}
