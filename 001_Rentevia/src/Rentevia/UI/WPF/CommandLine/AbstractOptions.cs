/*
 * Declares the switches common to command-line option classes, read by the CommandLine library:
 * show-ui (-u), kill (-k), always-valid (-a) and suppress-dialog, plus shared help texts and
 * mutual-exclusion set names.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
	public abstract class AbstractOptions : IOptions
	{
		internal const string BinarySettingHelpText = "Params: set/unset || enable/disable || true/false || 1/0";
		internal const string NotBeUsedWithOthers = "(cannot be used with other options)";

        internal const string MutExSet1 = "MutExSet1";
        internal const string MutExSet2 = "MutExSet2";

	    [Option('u', "show-ui")]
		public bool ShowUI { get; set; }

		[Option('k',"kill" )]
		public bool Kill {get;set;}

		[Option('a', "always-valid")]
		public bool AlwaysValid { get; set; }

	    [Option("suppress-dialog")]
	    public bool SuppressDialog { get; set; }
	}	
}
