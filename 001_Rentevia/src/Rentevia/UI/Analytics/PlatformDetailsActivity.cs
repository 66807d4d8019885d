/*
 * Analytics record of host details: every property is filled from EnvironmentUtils when the object
 * is built, so one instance holds a snapshot taken at creation, and Json.NET writes it under the
 * given keys.
 */
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.Analytics
{
	public class PlatformDetailsActivity : ActivityData
	{
		#region implemented abstract members of ActivityData

		private readonly string osActivityName = "Platform_Details";

		public PlatformDetailsActivity() {}

		public override string Name => osActivityName;

		#endregion

		#region Public Properties

		[Newtonsoft.Json.JsonProperty("osVersion")]
		public string OsVersion { get; set; } = EnvironmentUtils.GetOsVersionString();

		[Newtonsoft.Json.JsonProperty("osEdition")]
		public string OsEdition { get; set; } = EnvironmentUtils.GetOsEdition();

		[Newtonsoft.Json.JsonProperty("osLanguage")]
		public string OsLanguage { get; set; } = EnvironmentUtils.OsLanguageEnglish;

		[Newtonsoft.Json.JsonProperty("64bit")]
		public bool Is64Bit { get; set; } = EnvironmentUtils.Is64BitOperatingSystem;

		[Newtonsoft.Json.JsonProperty("processorCount")]
		public int ProcessorCount { get; set; } = EnvironmentUtils.ProcessorCount;

		[Newtonsoft.Json.JsonProperty("ramMB")]
		public ulong RamMb { get; set; } = EnvironmentUtils.GetRamMB();

		#endregion
	}
}
