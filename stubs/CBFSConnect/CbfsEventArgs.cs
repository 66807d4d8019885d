// Stands in for the event argument classes of CBFS Connect (callback.CBFSConnect), the virtual
// drive's kernel driver, which is not served. Only the members the drive code reads and sets.
using System;

namespace callback.CBFSConnect
{
    /// <summary>What every request hands back to the driver: 0, or the Win32 error code of its failure.</summary>
    public class CbfsEventArgs : EventArgs
    {
        public int ResultCode { get; set; }
    }

    /// <summary>A request on one file: its name, the file's context, the handle and the handle's context.</summary>
    public class CbfsFileEventArgs : CbfsEventArgs
    {
        public string FileName { get; set; }
        public IntPtr FileContext { get; set; }
        public long HandleInfo { get; set; }
        public IntPtr HandleContext { get; set; }
    }

    public class CbfsMountEventArgs : CbfsEventArgs
    {
    }

    public class CbfsUnmountEventArgs : CbfsEventArgs
    {
    }

    public class CbfsEjectedEventArgs : CbfsEventArgs
    {
    }

    public class CbfsErrorEventArgs : CbfsEventArgs
    {
        public int ErrorCode { get; set; }
        public string Description { get; set; }
    }

    public class CbfsGetVolumeLabelEventArgs : CbfsEventArgs
    {
        public string Buffer { get; set; }
    }

    public class CbfsSetVolumeLabelEventArgs : CbfsEventArgs
    {
        public string VolumeLabel { get; set; }
    }

    public class CbfsGetVolumeIdEventArgs : CbfsEventArgs
    {
        public int VolumeId { get; set; }
    }

    public class CbfsGetVolumeSizeEventArgs : CbfsEventArgs
    {
        public long TotalSectors { get; set; }
        public long AvailableSectors { get; set; }
    }

    public class CbfsCreateFileEventArgs : CbfsFileEventArgs
    {
        public int DesiredAccess { get; set; }
        public int Attributes { get; set; }
        public int ShareMode { get; set; }
    }

    public class CbfsOpenFileEventArgs : CbfsCreateFileEventArgs
    {
    }

    public class CbfsCloseFileEventArgs : CbfsFileEventArgs
    {
    }

    public class CbfsCleanupFileEventArgs : CbfsFileEventArgs
    {
    }

    public class CbfsReadFileEventArgs : CbfsFileEventArgs
    {
        public long Position { get; set; }
        public IntPtr Buffer { get; set; }
        public long BytesToRead { get; set; }
        public long BytesRead { get; set; }
    }

    public class CbfsWriteFileEventArgs : CbfsFileEventArgs
    {
        public long Position { get; set; }
        public IntPtr Buffer { get; set; }
        public long BytesToWrite { get; set; }
        public long BytesWritten { get; set; }
    }

    public class CbfsFlushFileEventArgs : CbfsFileEventArgs
    {
    }

    public class CbfsSetFileSizeEventArgs : CbfsFileEventArgs
    {
        public long Size { get; set; }
    }

    public class CbfsSetAllocationSizeEventArgs : CbfsFileEventArgs
    {
        public long AllocationSize { get; set; }
    }

    public class CbfsSetFileAttributesEventArgs : CbfsFileEventArgs
    {
        public DateTime CreationTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        public DateTime ChangeTime { get; set; }
        public long Attributes { get; set; }
    }

    public class CbfsCanFileBeDeletedEventArgs : CbfsFileEventArgs
    {
        public bool CanBeDeleted { get; set; }
    }

    public class CbfsDeleteFileEventArgs : CbfsFileEventArgs
    {
    }

    public class CbfsRenameOrMoveFileEventArgs : CbfsFileEventArgs
    {
        public string NewFileName { get; set; }
    }

    /// <summary>What is known of one file: filled by the file system for a name.</summary>
    public class CbfsGetFileInfoEventArgs : CbfsEventArgs
    {
        public string FileName { get; set; }
        public bool FileExists { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        public DateTime ChangeTime { get; set; }
        public long Size { get; set; }
        public long AllocationSize { get; set; }
        public long FileId { get; set; }
        public long Attributes { get; set; }
        public int HardLinkCount { get; set; }
        public string ShortFileName { get; set; }
        public string RealFileName { get; set; }
    }

    /// <summary>One step of a directory listing: the file system returns the next entry, or none.</summary>
    public class CbfsEnumerateDirectoryEventArgs : CbfsEventArgs
    {
        public string DirectoryName { get; set; }
        public IntPtr DirectoryContext { get; set; }
        public long HandleInfo { get; set; }
        public IntPtr HandleContext { get; set; }
        public IntPtr EnumerationContext { get; set; }
        public string Mask { get; set; }
        public bool Restart { get; set; }
        public bool FileFound { get; set; }
        public string FileName { get; set; }
        public string ShortFileName { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastAccessTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        public DateTime ChangeTime { get; set; }
        public long Size { get; set; }
        public long AllocationSize { get; set; }
        public long FileId { get; set; }
        public long Attributes { get; set; }
    }

    public class CbfsCloseDirectoryEnumerationEventArgs : CbfsEventArgs
    {
        public string DirectoryName { get; set; }
        public IntPtr DirectoryContext { get; set; }
        public IntPtr EnumerationContext { get; set; }
    }

    public class CbfsEnumerateNamedStreamsEventArgs : CbfsFileEventArgs
    {
        public IntPtr EnumerationContext { get; set; }
        public string StreamName { get; set; }
        public long StreamSize { get; set; }
        public long StreamAllocationSize { get; set; }
        public bool NamedStreamFound { get; set; }
    }

    public class CbfsCloseNamedStreamsEnumerationEventArgs : CbfsFileEventArgs
    {
        public IntPtr EnumerationContext { get; set; }
    }
}
