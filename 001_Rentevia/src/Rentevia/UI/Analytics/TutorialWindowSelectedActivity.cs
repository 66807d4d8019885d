using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Event for a tutorial task picked in the tutorial window; the task's key is sent as text.
	/// </summary>
	public class TutorialWindowSelectedActivity : ActivityData
	{
		public TutorialWindowSelectedActivity(object tutorial) => Tutorial = tutorial?.ToString();

		public override string Name => "Tutorial_Selected";

		[Newtonsoft.Json.JsonProperty("tutorial")]
		public string Tutorial { get; set; }
	}
}
