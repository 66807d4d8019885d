/*
 * Analytics event that reports how many files use an outdated format, out of the total.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.Desktop.Analytics
{
    public class OutdatedFileFormatActivity : ActivityData
    {
        public override string Name
        {
            get { return "outdated_file_format"; }
        }
        [JsonProperty("outdatedFiles")]
        public long OutdatedFiles { get; set; }
        [JsonProperty("totalFiles")]
        public long TotalFiles { get; set; }
        /// <summary>
        /// For example, 3 outdated out of 12 total gives 0.25, and a total of zero gives 0 instead
        /// of dividing by zero.
        /// </summary>
        [JsonProperty("ratio")]
        public double Ratio { get { return TotalFiles == 0 ? 0 : (double) OutdatedFiles / TotalFiles; } }
    }
}
