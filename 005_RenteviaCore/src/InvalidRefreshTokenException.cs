/*
 * Key-server exception whose overridden Message always returns the
 * SecStrings.MSG_DeviceUnlinkedExternally resource, whatever the base message holds.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class InvalidRefreshTokenException : KeyServerException
	{
		public InvalidRefreshTokenException ()
		{ }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_DeviceUnlinkedExternally;
            }
        }
	}
}
