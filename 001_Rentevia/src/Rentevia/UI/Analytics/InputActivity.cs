using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
	/// <summary>
	/// Event for a filled-in input field; only the field's name and the length of the input are
	/// sent, never the text.
	/// </summary>
	public class InputActivity : ActivityData
	{
		public InputActivity(string field, int length)
		{
			Field = field;
			Length = length;
		}

		public override string Name => "Input";

		[Newtonsoft.Json.JsonProperty("field")]
		public string Field { get; set; }

		[Newtonsoft.Json.JsonProperty("length")]
		public int Length { get; set; }
	}
}
