using System.Windows.Forms;
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Event for a clicked tray menu item (ToolStripItem or MenuItem); only its text is sent.
	/// </summary>
	public class MenuItemClickedActivity : ActivityData
	{
		public MenuItemClickedActivity(object sender) => MenuItem = (sender as ToolStripItem)?.Text ?? (sender as MenuItem)?.Text;

		public override string Name => "MenuItem_Clicked";

		[Newtonsoft.Json.JsonProperty("menuItem")]
		public string MenuItem { get; set; }
	}
}
