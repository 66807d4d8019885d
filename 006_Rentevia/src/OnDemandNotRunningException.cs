/*
 * Exception for an on-demand file or folder whose provider's sync app is not running. It names the
 * provider and uses folder or file wording depending on isDirectory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Assets.Strings;

public class OnDemandNotRunningException : OnDemandDownloadFailedException
{
    public static readonly List<uint> NativeErrorCodes = new List<uint>()
    {
        // Cloud files: The servicing sync app is not running.
        362
    };

    /// <summary>
    /// Always reports 362, the only code in the list.
    /// </summary>
    public override uint NativeErrorCode => NativeErrorCodes.First();

    public OnDemandNotRunningException(string providerName, bool isDirectory, Exception innerException) :
        base(string.Format(isDirectory ? SecStrings.MSG_OperationNotPossibleOnDemandFolderProviderXNotRunning : SecStrings.MSG_OperationNotPossibleOnDemandFileProviderXNotRunning, providerName), innerException)
    {
    }
}
