/*
 * Marks an on-demand operation that fails while offline, wrapping the underlying exception.
 * isDirectory picks the folder or file message, which carries no provider name, and
 * NativeErrorCode returns the first entry of NativeErrorCodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rentevia.Assets.Strings;

/// <summary>
/// information https://docs.microsoft.com/en-us/windows/win32/debug/system-error-codes
/// </summary>
public class OnDemandOfflineException : OnDemandDownloadFailedException
{
    public static readonly List<uint> NativeErrorCodes = new List<uint> { 389, 388 };
    public override uint NativeErrorCode => NativeErrorCodes.First();

    public OnDemandOfflineException(bool isDirectory, Exception innerException)
        : base(isDirectory ? SecStrings.MSG_OperationNotPossibleOnDemandFolderOffline : SecStrings.MSG_OperationNotPossibleOnDemandFileOffline, innerException) { }

}
