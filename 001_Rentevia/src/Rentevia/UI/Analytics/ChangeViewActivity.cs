using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Event for a navigation to another page, e.g. "Settings".
	/// </summary>
	public class ChangeViewActivity : ActivityData
	{
		public ChangeViewActivity(string view) => View = view;

		public override string Name => "Change_View";

		[Newtonsoft.Json.JsonProperty("view")]
		public string View { get; set; }
	}
}
