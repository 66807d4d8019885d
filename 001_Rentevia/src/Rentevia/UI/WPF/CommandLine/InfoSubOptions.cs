/*
 * Options for the info sub-command, one per query; string options carry Base64 paths decoded by
 * the handler, and Physical comes from the inherited FilesSubOptions.
 */
using System.Collections.Generic;
using CommandLine;

namespace Rentevia.UI.WPF.CommandLine
{
    class InfoSubOptions : FilesSubOptions
    {
        /// <summary>
        /// Help text shared by the two path-query options.
        /// </summary>
        private const string providePathOnly = "a fully qualified path to the object in question.(cannot be used with other options)";

        [Option("is-encrypted", Required = false, HelpText = providePathOnly)]
        public string IsEncryptedPath { get; set; }

        [Option("is-in-provider-folder", Required = false, HelpText = providePathOnly)]
        public string IsInProviderFolderPath { get; set; }

        [Option("is-drive-mounted", Required = false)]
        public bool IsDriveMounted { get; set; }

        [Option("get-storage-providers", Required = false)]
        public bool GetStorageProviders { get; set; }

        [Option("get-storage-provider", Required = false)]
        public string GetStorageProvider { get; set; }

        [Option("get-encrypted-path", Required = false)]
        public string GetEncryptedPath { get; set; }

        [Option("get-shell-extensions", Required = false)]
        public bool GetShellExtensions { get; set; }

        /// <summary>
        /// Takes several Base64 paths, which the handler reports as "yes", "no" or "mixed".
        /// </summary>
        [OptionList("are-filenames-encrypted", Required = false)]
        public IList<string> AreFilenamesEncrypted { get; set; }
    }
}
