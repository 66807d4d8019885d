/*
 * A key server error whose Message is always the localized maintenance notice text.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class MaintenanceException : KeyServerException
	{
		public MaintenanceException()
		{
		}
		public override string Message
		{
			get
			{
				return SecStrings.MSG_BcDownMaintenance;
			}
		}
	}
}
