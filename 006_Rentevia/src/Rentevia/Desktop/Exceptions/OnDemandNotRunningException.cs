/*
 * Exception for a download failure because the provider is not running. Unlike its sibling
 * failures, its message includes the provider's name.
 */
using System;
using Rentevia.Core.Assets.Strings;

namespace Rentevia.Desktop.Exceptions
{
    public class OnDemandNotRunningException : OnDemandDownloadFailedException
    {
        public OnDemandNotRunningException(string providerName, bool isDirectory) : base(providerName, isDirectory)
        {
        }

        public override string Message
        {
            get
            {
                // IsDirectory picks the folder or file template, and ProviderName from the base is
                // passed as the String.Format argument.
                return String.Format(IsDirectory ? SecStrings.MSG_OperationNotPossibleOnDemandFolderProviderNotRunning : SecStrings.MSG_OperationNotPossibleOnDemandFileProviderNotRunning, ProviderName);
            }
        }
    }
}
