/*
 * Analytics record with no data fields whose activity name is the string given to its constructor,
 * stored once and returned unchanged.
 */
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	public class SimpleNamedActivity : ActivityData
	{
		#region Constructors

		private readonly string activityName;

		public SimpleNamedActivity(string activityName) => this.activityName = activityName;

		#endregion

		#region implemented abstract members of ActivityData

		public override string Name => activityName;

		#endregion

	}
}
