/*
 * Extends the shared encrypt/decrypt options with an encrypt-only filename-encryption toggle
 * string and a target provider given by --to-provider.
 */
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    class EncryptSubOptions : EncDecSubOptions
    {
        [Option("encrypt-filename", Required = false, HelpText = "Params: set/unset || enable/disable || true/false || 1/0")]
        public string FileNameEncryption { get; set; }

        [Option("to-provider", Required = false)]
        public string ProviderDestination { get; set; }
    }
}
