using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Assets.Strings;

public class OnDemandOfflineException : OnDemandDownloadFailedException
{
    /// <summary>
    /// Native codes treated as the provider being offline or failing without a reason. The first
    /// entry is the reported code.
    /// </summary>
    public static readonly List<uint> NativeErrorCodes = new List<uint>()
    {
        // Cloud files: The sync app provider can determine why a file or directory is not yet fully synced. Examples of such problems are "network unavailable", "server unavailable", "access denied", or "quota exceeded".
        389,

        // Cloud files: The sync app provider failed a file or directory request, but it did not indicate what the problem was.
        388
    };

    public override uint NativeErrorCode => NativeErrorCodes.First();

    /// <summary>
    /// No provider name here; only the folder or file wording differs.
    /// </summary>
    public OnDemandOfflineException(bool isDirectory, Exception innerException) :
        base(isDirectory ? SecStrings.MSG_OperationNotPossibleOnDemandFolderOffline : SecStrings.MSG_OperationNotPossibleOnDemandFileOffline, innerException)
    {
    }
}
