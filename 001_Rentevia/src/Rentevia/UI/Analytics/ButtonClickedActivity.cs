using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Event for a clicked button; the name is made from the button's label, e.g. "Login_Button_Clicked".
	/// </summary>
	public abstract class ButtonClickedActivity : ActivityData
	{
		private readonly string buttonName;

		protected ButtonClickedActivity(string buttonName) => this.buttonName = buttonName;

		public override string Name => buttonName + "_Button_Clicked";
	}
}
