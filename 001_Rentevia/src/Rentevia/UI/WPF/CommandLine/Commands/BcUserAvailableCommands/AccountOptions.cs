/*
 * Holds the values an account command can receive: new name, email, password and custom data
 * strings, plus flags that request actions or queries; it has no behaviour of its own.
 */
using System.Collections.Generic;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using ManyConsole.Internal;
using Mono.Options;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    public class AccountOptions : IListableOptions
    {
        public string ChangeFirstName { get; set; }

        public string ChangeLastName { get; set; }

        public string ChangeEmail { get; set; }

        /// <summary>
        /// Nullable, so an unset value (null) stays distinct from an explicit false;
        /// RememberPassword below works the same way.
        /// </summary>
        public bool? FileNameEncryption { get; set; }

        public bool GetFileNameEncryption { get; set; }

        [Sensitive]
        public string ConfirmPassword { get; set; }

        [Sensitive]
        public string ChangePassword { get; set; }

        public bool? RememberPassword { get; set; }

        public bool UpgradeLicence { get; set; }
        public bool ExportKeys { get; set; }

        public string CustomData { get; set; }

        public bool GetFilenamePolicy { get; set; }

        public bool List { get; set; }
        public bool SignOut { get; set; }
    }
}
