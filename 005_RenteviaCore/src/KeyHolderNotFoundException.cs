/*
 * Key-server exception whose overridden Message always returns the
 * SecStrings.MSG_KeyholderNotFound resource, whatever the base holds.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class KeyHolderNotFoundException : KeyServerException
	{
		public KeyHolderNotFoundException () { }

        public override string Message
        {
            get
            {
                return SecStrings.MSG_KeyholderNotFound;
            }
        }
	}
}
