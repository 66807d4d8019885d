/*
 * Uses the shared encrypt/decrypt options plus ComingFromUntreatedArgs, which carries no
 * command-line option attribute.
 */
namespace Rentevia.UI.WPF.CommandLine
{
	class DecryptSubOptions : EncDecSubOptions
	{
        public bool ComingFromUntreatedArgs { get; set; }
    }
}
