/*
 * Analytics record of how many files are in an outdated format out of a total, with their share
 * computed when read.
 */
using Rentevia.Core.UserManagement;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.Analytics
{
	public class OutdatedFileFormatActivity : ActivityData
	{
		#region Constructors		

		public OutdatedFileFormatActivity() { }

		#endregion


		#region implemented abstract members of ActivityData

		public override string Name => "Filesystem_OutdatedFileFormat";

		[Newtonsoft.Json.JsonProperty("outdatedFiles")] public long OutdatedFiles { get; set; }

		[Newtonsoft.Json.JsonProperty("totalFiles")] public long TotalFiles { get; set; }

		/// <summary>
		/// Ratio is computed on each read and serialized; TotalFiles 0 gives 0 instead of NaN, and
		/// 25 outdated of 200 gives 0.125.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ratio")] public double Ratio => TotalFiles == 0 ? 0 : (double)OutdatedFiles / TotalFiles;

		#endregion
	}
}
