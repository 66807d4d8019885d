using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Marker event sent when the program exits; only the name is reported.
	/// </summary>
	public class ExitActivity : ActivityData
	{
		public override string Name => "Exit";
	}
}
