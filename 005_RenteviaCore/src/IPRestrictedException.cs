/*
 * Marks a key-server failure; it adds no members to KeyServerException.
 */
namespace Rentevia.Core
{
	public class IPRestrictedException : KeyServerException
	{
		public IPRestrictedException ()
		{
		}
	}
}
