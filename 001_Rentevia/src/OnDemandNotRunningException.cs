/*
 * Marks an on-demand operation that fails because the provider isn't running, wrapping the
 * underlying exception. The message picks the folder or file variant from isDirectory and inserts
 * the provider name; NativeErrorCodes holds one code, which NativeErrorCode returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rentevia.Assets.Strings;

/// <summary>
/// information https://docs.microsoft.com/en-us/windows/win32/debug/system-error-codes
/// </summary>
public class OnDemandNotRunningException : OnDemandDownloadFailedException
{
    public static readonly List<uint> NativeErrorCodes = new List<uint> { 362 };
    public override uint NativeErrorCode => NativeErrorCodes.First();

    public OnDemandNotRunningException(string providerName, bool isDirectory, Exception innerException)
        : base(string.Format(isDirectory ? SecStrings.MSG_OperationNotPossibleOnDemandFolderProviderXNotRunning : SecStrings.MSG_OperationNotPossibleOnDemandFileProviderXNotRunning, providerName), innerException) { }
}
