/*
 * A KeyServerException whose message is the maintenance string from SecStrings.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class MaintenanceException : KeyServerException
	{
		public MaintenanceException()
		{ }

		public override string Message => SecStrings.MSG_BcDownMaintenance;
	}
}
