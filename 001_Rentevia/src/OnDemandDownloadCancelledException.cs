/*
 * Marks an on-demand operation stopped because the item's download was cancelled, wrapping the
 * underlying exception. NativeErrorCodes lists the native codes tied to this case, and
 * NativeErrorCode reports the first of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rentevia.Assets.Strings;

/// <summary>
/// information https://docs.microsoft.com/en-us/windows/win32/debug/system-error-codes
/// </summary>
public class OnDemandDownloadCancelledException : OnDemandDownloadFailedException
{
    public static readonly List<uint> NativeErrorCodes = new List<uint> { 398, 393 };
    public override uint NativeErrorCode => NativeErrorCodes.First();

    public OnDemandDownloadCancelledException(Exception innerException)
        : base(SecStrings.MSG_OperationNoPossibleBecauseDownloadingItemCancelled, innerException) { }
}
