/*
 * Exception for an on-demand download that was cancelled. Its NativeErrorCodes list lets TryCreate
 * recognise cancellation from an I/O error.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.Assets.Strings;

public class OnDemandDownloadCancelledException : OnDemandDownloadFailedException
{
    public static readonly List<uint> NativeErrorCodes = new List<uint>()
    {
        398,

        393
    };

    /// <summary>
    /// Reports the first listed code, 398, even when 393 triggered it.
    /// </summary>
    public override uint NativeErrorCode => NativeErrorCodes.First();

    public OnDemandDownloadCancelledException(System.Exception innerException) : base(SecStrings.MSG_OperationNoPossibleBecauseDownloadingItemCancelled, innerException)
    {
    }
}
