/*
 * Holds what InfoCommand's option handlers record during parsing: a path for each path-taking
 * query, a flag for each path-less one, and the Base64Encoded and Physical modifiers. RunCommand
 * reads it afterwards to pick the single query to run.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    public class InfoOptions : IOptions
    {
        /// <summary>
        /// Created once and exposed without a setter, so handlers append to the same list and it is
        /// never null.
        /// </summary>
        private readonly IList<string> areFilenamesEncrypted = new List<string>();

        public string IsEncryptedPath { get; set; }
        public string IsInProviderFolderPath { get; set; }
        public bool IsDriveMounted { get; set; }
        public bool GetStorageProviders { get; set; }
        public string GetStorageProvider { get; set; }
        public string GetEncryptedPath { get; set; }
        public bool GetShellExtensions { get; set; }
        public bool GetSyncStatusEnabledRootDirectories { get; set; }

        public IList<string> AreFilenamesEncrypted => this.areFilenamesEncrypted;

        public bool Base64Encoded { get; set; }
        public bool Physical { get; set; }

        public string IsSynchronized { get; set; }

        public string GetOnDemandState { get; set; }

        public bool GetDriveLetter { get; set; }
    }
}
