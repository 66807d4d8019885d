using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Event for a dialog opened through a view model's ShowDialogCommand.
	/// </summary>
	public class ShowDialogActivity : ActivityData
	{
		public ShowDialogActivity(string dialog) => Dialog = dialog;

		public override string Name => "Show_Dialog";

		[Newtonsoft.Json.JsonProperty("dialog")]
		public string Dialog { get; set; }
	}
}
