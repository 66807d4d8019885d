using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;
using DateTime = System.DateTime;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileMode = Fenvivia.Common.IO.FileMode;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// The requests of the virtual drive, as the driver's callbacks hand them on: served by
    /// FileSystem and passed along the chain of filters in front of it.
    /// </summary>
    public interface IFileSystem
    {
        void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode);

        void CloseFile(CBFileInfo fileInfo, CBHandleInfo handleInfo);

        void CleanupFile(CBFileInfo fileInfo, CBHandleInfo handleInfo);

        void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead);

        void WriteFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToWrite, ref int bytesWritten);

        void FlushFile();

        void FlushFile(CBFileInfo fileInfo);

        void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime,
            ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref int hardLinkCount, ref string shortFileName, ref string realFileName, ref bool? isEncrypted,
            ref OnDemandState? onDemandState);

        void EnumerateDirectory(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, string processName, string mask, bool restart, ref bool fileFound,
            ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long size, ref long allocationSize,
            ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState);

        void SetFileAttributes(CBFileInfo fileInfo, CBHandleInfo handleInfo, string processName, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime, DateTime changeTime,
            FileAttributes fileAttributes);

        void CanFileBeDeleted(CBFileInfo fileInfo, CBHandleInfo handleInfo, ref bool canBeDeleted);

        void DeleteFile(CBFileInfo fileInfo, string processName);

        void SetFileSize(CBFileInfo fileInfo, string processName, long length);

        void Unmount();

        void GetVolumeLabel(ref string volumeLabel);

        void SetVolumeLabel(string volumeLabel);

        void GetVolumeId(ref int volumeId);

        void Ejected();

        string GetPath(string relativeVirtualPath, bool isFile, bool caseInsensitiveFilename = true);

        string GetPath(string filename);

        void IsDirectoryEmpty(CBFileInfo fileInfo, string directoryName, ref bool isEmpty);

        void CloseDirectoryEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo);

        void RenameOrMoveFile(CBFileInfo fileInfo, string processName, string newName);

        void GetFileSecurity(CBFileInfo fileInfo, CBHandleInfo handleInfo, uint securityInformation, nint securityDescriptor, uint length, ref uint lengthNeeded);

        void CloseHandles(string path);

        string GetPath(CBFileInfo fileInfo, bool? isFile = null);

        SecFile OpenSecFile(string physicalPath, string virtualPath, FileMode mode, FileSystemRights rights, string processName);

        void SetAllocationSize(CBFileInfo fileInfo, string processName, long length);

        void GetVolumeSize(ref long totalNumberOfSectors, ref long numberOfFreeSectors);

        void SetFileSecurity(CBFileInfo fileInfo, CBHandleInfo handleInfo, uint securityInformation, nint securityDescriptor, uint length);

        void EnumerateNamedStreams(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, ref string aStreamName, ref long aStreamSize, ref long aStreamAllocationSize,
            ref bool aNamedStreamFound);

        void CloseNamedStreamsEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo);
    }
}
