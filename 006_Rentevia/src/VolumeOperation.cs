/// <summary>
/// Numbers the volume and file operations handled by the file system, from mounting through
/// reading, writing and deleting to file security, each with an explicit integer value.
/// </summary>
internal enum VolumeOperation
{
    Mount = 0,
    Unmount = 1,
    GetVolumeLabel = 2,
    SetVolumeLabel = 3,
    GetVolumeId = 4,
    OnEjectStorage = 5,
    OpenFile = 6,
    CloseFile = 7,
    CleanupFile = 8,
    ReadFile = 9,
    WriteFile = 10,
    FlushFile = 11,
    GetFileInfo = 12,
    IsDirectoryEmpty = 13,
    EnumerateDirectory = 14,
    CloseDirectoryEnumeration = 15,
    EnumerateNamedStreams = 16,
    CloseNamedStreamsEnumeration = 17,
    SetFileAttributes = 18,
    CanFileBeDeleted = 19,
    DeleteFile = 20,
    RenameOrMoveFile = 21,
    SetEndOfFile = 22,
    SetAllocationSize = 23,
    GetVolumeSize = 24,
    GetFileSecurity = 25,
    SetFileSecurity = 26
}
