/*
 * Declares the account verb's options: name, email and password changes and two toggle strings,
 * which can be given together, plus six actions in MutExSet1. Those six are tied to each other and
 * to the inherited --list, so they are not meant to be combined.
 */
using CommandLine;
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.CommandLine
{
	class AccountSubOptions : ListSubOptions
	{
		[Option("change-firstname", Required = false)]
		public string ChangeFirstName { get; set; }

		[Option("change-lastname", Required = false)]
		public string ChangeLastName { get; set; }

		[Option("change-email", Required = false)]
		public string ChangeEmail { get; set; }

        /// <summary>
        /// This class keeps the raw text and does not turn it into a bool; the help text lists the
        /// accepted pairs.
        /// </summary>
        [Option("set-master-key", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
		public string EnableMasterKey { get; set; }

		/// <summary>
		/// JsonIgnore keeps the new password out of the JSON copy made by Options.LoggableOptions,
		/// which then sets only a marker or null in its place.
		/// </summary>
		[JsonIgnore]
		[Option("change-password", Required = false)]
		public string ChangePassword { get; set; }

        [Option("set-remember-password", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string SetRememberPassword { get; set; }

		[Option("upgrade-license", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
		public bool UpgradeLicence { get; set; }

		[Option("export-keyfile", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
		public bool ExportKeys { get; set; }
			
		[Option("set-language", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
		public string Language { get; set; }

		[Option("get-language", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
		public bool GetLanguage { get; set; }

		[Option("set-custom-data", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
		public string CustomData { get; set; }

        [Option("get-filename-policy", Required = false, MutuallyExclusiveSet = "MutExSet1", HelpText = "(cannot be used with other options)")]
        public bool GetFilenamePolicy { get; set; }
    }
}
