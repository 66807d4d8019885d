/*
 * Data-less analytics record whose only content is the fixed activity name Unmount.
 */
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	public class UnmountActivity : ActivityData
	{
		#region implemented abstract members of ActivityData

		public UnmountActivity() { }

		public override string Name => "Unmount";
		#endregion
	}
}
