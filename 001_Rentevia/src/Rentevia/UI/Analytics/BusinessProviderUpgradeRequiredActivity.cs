/*
 * Analytics record with a fixed activity name that carries a plan turned into text by PlanHelper,
 * a detection count and a list of marker strings.
 */
using System.Linq;
using Rentevia.Core.UserManagement;
using Fenvivia.Common;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	public class BusinessProviderUpgradeRequiredActivity : ActivityData
	{
		#region Constructors

		public BusinessProviderUpgradeRequiredActivity(Plan plan, int detectionCount, params string[] marker)
		{
			// The params array goes through Sorted and is copied with ToArray, so Marker is a new
			// array rather than the caller's; passing no markers gives an empty array.
			Marker = marker.Sorted().ToArray();
			Plan = PlanHelper.ToString(plan);
			DetectionCount = detectionCount;
		}

		#endregion


		#region implemented abstract members of ActivityData

		public override string Name => "Provider_Restriction";
		#endregion

		#region Public Properties

		[Newtonsoft.Json.JsonProperty("plan")]
		public string Plan { get; set; }

		[Newtonsoft.Json.JsonProperty("marker")]
		public string[] Marker { get; set; }

		[Newtonsoft.Json.JsonProperty("detectionCount")]
		public int DetectionCount { get; set; }
		#endregion
	}
}
