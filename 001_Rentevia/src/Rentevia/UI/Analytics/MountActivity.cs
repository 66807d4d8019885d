/*
 * Analytics record with no data fields whose only content is the fixed activity name
 * Mount_Success.
 */
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using System.Management;
using System.Security;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.Analytics
{
	public class MountActivity : ActivityData
	{
		#region implemented abstract members of ActivityData

		public MountActivity() { }

		public override string Name => "Mount_Success";
		#endregion
	}
}
