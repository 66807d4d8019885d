/*
 * Types describing file-system notifications: a handler delegate that receives
 * FileSystemNotificationEventArgs, a key naming the condition being reported, a severity level,
 * and names for the values a notification can carry, such as process, paths, file name and
 * no-space-left drive and byte figures.
 */
using Rentevia.Resources;

namespace Rentevia.Common.IO
{
    public delegate void FileSystemNotificationHandler(object sender, FileSystemNotificationEventArgs args);

    public enum FileSystemNotificationKey
    {
        GDrive,
        RecycleBin,
        NameConflict,
        NameConflictFolder,
        PathTooLong,
        CreateSharedFileWithoutConnection,
        Exception,
        DriveRootNotWritableForFiles,
        DriveRootNotWritableForDirectories,
        CannotDeleteRootFolder,
        NoSpaceLeft,
        BCFile,
        SkyDriveOfflineFiles,
        CreateSharedFileWithInvalidShare
    }

    /// <summary>
    /// Declared from least to most severe, so the underlying values are 0, 1 and 2.
    /// </summary>
    public enum FileSystemNotificationLevel
    {
        Information,
        Warning,
        Error
    }

    public enum FileSystemNotificationParameter
    {
        ProcessName,
        PhysicalPath,
        VirtualPath,
        NoSpaceLeftDrive,
        NoSpaceLeftTotalSize,
        NoSpaceLeftTotalFreeBytes,
        NoSpaceLeftBytesRequired,
        Filename
    }
}
