using System.Diagnostics.CodeAnalysis;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// All possible callbacks.
    /// </summary>
    public enum Callback
    {
        /// <summary>
        /// The mount callback.
        /// </summary>
        Mount,
        /// <summary>
        /// The umount callback.
        /// </summary>
        Unmount,
        /// <summary>
        /// The get volume label callback.
        /// </summary>
        GetVolumeLabel,
        /// <summary>
        /// The set volume label callback.
        /// </summary>
        SetVolumeLabel,
        /// <summary>
        /// The get volume id callback.
        /// </summary>
        GetVolumeId,
        /// <summary>
        /// The on eject storage callback, called before the volume is unmounted.
        /// </summary>
        OnEjectStorage,
        /// <summary>
        /// The open file callback.
        /// </summary>
        OpenFile,
        /// <summary>
        /// The the close file callback.
        /// </summary>
        CloseFile,
        /// <summary>
        /// The cleanup file callback.
        /// </summary>
        CleanupFile,
        /// <summary>
        /// The read file callback.
        /// </summary>
        ReadFile,
        /// <summary>
        /// The write file callback.
        /// </summary>
        WriteFile,
        /// <summary>
        /// The flush file callback.
        /// </summary>
        FlushFile,
        /// <summary>
        /// The get fileinfo callback.
        /// </summary>
        GetFileInfo,
        /// <summary>
        /// The is directory empty callback.
        /// </summary>
        IsDirectoryEmpty,
        /// <summary>
        /// The enumerate directory content callback.
        /// </summary>
        EnumerateDirectory,
        /// <summary>
        /// The close directory enumeration callback.
        /// </summary>
        CloseDirectoryEnumeration,
        /// <summary>
        /// The enumerate named streams callback.
        /// </summary>
        EnumerateNamedStreams,
        /// <summary>
        /// The close named streams enumeration callback.
        /// </summary>
        CloseNamedStreamsEnumeration,
        /// <summary>
        /// The set file attributes callback.
        /// </summary>
        SetFileAttributes,
        /// <summary>
        /// The can file be deleted callback.
        /// </summary>
        CanFileBeDeleted,
        /// <summary>
        /// The delete file callback.
        /// </summary>
        DeleteFile,
        /// <summary>
        /// The rename or move file callback.
        /// </summary>
        RenameOrMoveFile,
        /// <summary>
        /// The set end of file callback.
        /// </summary>
        SetEndOfFile,
        /// <summary>
        /// The set allocation size callback.
        /// </summary>
        SetAllocationSize,
        /// <summary>
        /// The get volume size callback.
        /// </summary>
        GetVolumeSize,
        /// <summary>
        /// The get file security callback.
        /// </summary>
        GetFileSecurity,
        /// <summary>
        /// The set file security callback.
        /// </summary>
        SetFileSecurity
    }
}
