/*
 * Options for an info command: single paths to query, boolean query flags, Base64 and physical
 * input flags, and a list of file names.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    public class InfoOptions : IOptions
    {
        public string IsEncryptedPath { get; set; }
        public string IsInProviderFolderPath { get; set; }
        public bool IsDriveMounted { get; set; }
        public bool GetStorageProviders { get; set; }
        public string GetStorageProvider { get; set; }
        public string GetEncryptedPath { get; set; }
        public bool GetShellExtensions { get; set; }
        public bool GetSyncStatusEnabledRootDirectories { get; set; }
        public bool Base64Encoded { get; set; }
        public bool Physical { get; set; }
        public string IsSynchronized { get; set; }
        public string GetDropboxSmartSyncState { get; set; }
        /// <summary>
        /// Get-only and initialised empty, so names are added to this list rather than the list
        /// being replaced.
        /// </summary>
        public IList<string> AreFilenamesEncrypted { get; } = new List<string>();
    }
}
