/*
 * Enumerates the kinds of file system callbacks, covering volume, file, directory, attribute,
 * deletion, rename, sizing and security operations.
 */
namespace Rentevia.FileSystem
{
    public enum Callback
    {
        /// <summary>
        /// Values are implicit and sequential from zero, so Mount is 0 and SetFileSecurity is 23;
        /// inserting a member renumbers every later one.
        /// </summary>
        Mount,
        Unmount,
        GetVolumeLabel,
        SetVolumeLabel,
        GetVolumeId,
        OnEjectStorage,
        OpenFile,
        CloseFile,
        ReadFile,
        WriteFile,
        FlushFile,
        GetFileInfo,
        IsDirectoryEmpty,
        EnumerateDirectory,
        CloseDirectoryEnumeration,
        SetFileAttributes,
        CanFileBeDeleted,
        DeleteFile,
        RenameOrMoveFile,
        SetEndOfFile,
        SetAllocationSize,
        GetVolumeSize,
        GetFileSecurity,
        SetFileSecurity
    }
}
