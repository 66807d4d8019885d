/*
 * Reports that encryption could not be done for a given virtual path, passing a fixed localized
 * title, the failure reason and an optional recovery suggestion to its base exception.
 */
using System;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Core.Assets.Strings;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcUserAvailableCommands
{
    class EncryptionProhibitedException : SecDetailedException
    {
        public string AbsoluteVirtualPath { get; }
        /// <summary>
        /// The inner exception is always null, and the path is kept on the instance so handlers can
        /// tell which item was refused.
        /// </summary>
        public EncryptionProhibitedException(string absoluteVirtualPath, string failureReason, [CanBeNull] string recoverySuggestion = null) : base(SecStrings.LAB_EncryptionNotPossible, failureReason, recoverySuggestion, (Exception)null)
        {
            AbsoluteVirtualPath = absoluteVirtualPath;
        }
    }
}
