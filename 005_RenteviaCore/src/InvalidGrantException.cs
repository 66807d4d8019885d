/*
 * Key-server exception whose overridden Message always returns the SecStrings.MSG_WrongCredentials
 * resource.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class InvalidGrantException : KeyServerException
	{
		public InvalidGrantException () { }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_WrongCredentials;
            }
        }
	}
}
