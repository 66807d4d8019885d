/*
 * Base class for the filters in a chain: each IFileSystem call is handed unchanged to the next
 * layer set by Chain. A subclass overrides only the calls it needs to change and calls base to
 * continue down the chain. FileSystemBuilder links filters one after another, with the wrapped
 * file system last. Chain must run before any other call, since each forwarding method uses the
 * next layer directly.
 */
using Rentevia.Core;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;
using DateTime = System.DateTime;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileMode = Fenvivia.Common.IO.FileMode;

namespace Rentevia.FileSystem.Filter
{
    public abstract class FileSystemFilter : IFileSystem
    {
        /// <summary>
        /// Null until Chain is called, so a call made before then throws NullReferenceException.
        /// </summary>
        private IFileSystem nextFileSystem;

        /// <summary>
        /// Protected, so only subclasses are created, and the next layer is set through Chain
        /// rather than here.
        /// </summary>
        protected FileSystemFilter()
        {
        }

        /// <summary>
        /// A second call replaces the earlier link rather than adding one, so a filter forwards to
        /// only one next layer at a time.
        /// </summary>
        public void Chain(IFileSystem next)
        {
            nextFileSystem = next;
        }

        public override string ToString()
        {
            // Nests through the chain because the next layer's own ToString is used. For example,
            // A chained to B gives A<B<…>>, and before Chain the null next layer prints as A<>.
            return string.Format("{0}<{1}>", GetType().Name, nextFileSystem);
        }

        /// <summary>
        /// An override that returns without calling base keeps the call from reaching later layers
        /// or the file system.
        /// </summary>
        public virtual void OpenFile(
            string processName,
            string fileName,
            FileSystemRights desiredAccess,
            FileFlags flags,
            FileAttributes attributes,
            FileShare shareMode,
            CBFileInfo fileInfo,
            CBHandleInfo handleInfo,
            FileMode mode)
        {
            nextFileSystem.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
        }

        public virtual void CloseFile(
            CBFileInfo fileInfo,
            CBHandleInfo handleInfo)
        {
            nextFileSystem.CloseFile(fileInfo, handleInfo);
        }

        public virtual void CleanupFile(
            CBFileInfo fileInfo,
            CBHandleInfo handleInfo)
        {
            nextFileSystem.CleanupFile(fileInfo, handleInfo);
        }

        /// <summary>
        /// bytesRead is passed by ref, so what the next layer writes is what this layer's caller
        /// sees. An override can adjust it after base returns.
        /// </summary>
        public virtual void ReadFile(
            CBFileInfo fileInfo,
            long offset,
            byte[] buffer,
            int bytesToRead,
            ref int bytesRead)
        {
            nextFileSystem.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
        }

        /// <summary>
        /// bytesWritten comes back the same way as bytesRead does in ReadFile.
        /// </summary>
        public virtual void WriteFile(
            CBFileInfo fileInfo,
            long offset,
            byte[] buffer,
            int bytesToWrite,
            ref int bytesWritten)
        {
            nextFileSystem.WriteFile(fileInfo, offset, buffer, bytesToWrite, ref bytesWritten);
        }

        /// <summary>
        /// The two FlushFile overloads are forwarded separately, so overriding one leaves the other
        /// passing straight through.
        /// </summary>
        public virtual void FlushFile()
        {
            nextFileSystem.FlushFile();
        }

        public virtual void FlushFile(CBFileInfo fileInfo)
        {
            nextFileSystem.FlushFile(fileInfo);
        }

        /// <summary>
        /// Here fileName comes before processName, the reverse of the order in OpenFile. The
        /// fourteen ref values flow back from the next layer, so a filter can rewrite any of them
        /// after base returns, such as the size or realFileName the caller sees.
        /// </summary>
        public virtual void GetFileInfo(
            string fileName,
            string processName,
            ref bool fileExists,
            ref DateTime creationTime,
            ref DateTime lastAccessTime,
            ref DateTime lastWriteTime,
            ref DateTime changeTime,
            ref long size,
            ref long allocationSize,
            ref long fileId,
            ref uint fileAttributes,
            ref int hardLinkCount,
            ref string shortFileName,
            ref string realFileName,
            ref bool? isEncrypted,
            ref OnDemandState? onDemandState)
        {
            nextFileSystem.GetFileInfo(
                fileName,
                processName,
                ref fileExists,
                ref creationTime,
                ref lastAccessTime,
                ref lastWriteTime,
                ref changeTime,
                ref size,
                ref allocationSize,
                ref fileId,
                ref fileAttributes,
                ref hardLinkCount,
                ref shortFileName,
                ref realFileName,
                ref isEncrypted,
                ref onDemandState);
        }

        /// <summary>
        /// The ref values describe one entry, with fileFound set by the next layer. enumerationInfo
        /// and restart are passed on untouched, so the next layer's enumeration state is the one
        /// used.
        /// </summary>
        public virtual void EnumerateDirectory(
            CBFileInfo fileInfo,
            CBHandleInfo handleInfo,
            CBEnumerationInfo enumerationInfo,
            string processName,
            string mask,
            bool restart,
            ref bool fileFound,
            ref string fileName,
            ref string shortFileName,
            ref DateTime creationTime,
            ref DateTime lastAccessTime,
            ref DateTime lastWriteTime,
            ref long size,
            ref long allocationSize,
            ref long fileId,
            ref uint fileAttributes,
            ref bool? isEncrypted,
            ref OnDemandState? onDemandState)
        {
            nextFileSystem.EnumerateDirectory(
                fileInfo,
                handleInfo,
                enumerationInfo,
                processName,
                mask,
                restart,
                ref fileFound,
                ref fileName,
                ref shortFileName,
                ref creationTime,
                ref lastAccessTime,
                ref lastWriteTime,
                ref size,
                ref allocationSize,
                ref fileId,
                ref fileAttributes,
                ref isEncrypted,
                ref onDemandState);
        }

        /// <summary>
        /// All arguments are passed by value, so an override can change what goes down but reports
        /// nothing back.
        /// </summary>
        public virtual void SetFileAttributes(
            CBFileInfo fileInfo,
            CBHandleInfo handleInfo,
            string processName,
            DateTime creationTime,
            DateTime lastAccessTime,
            DateTime lastWriteTime,
            DateTime changeTime,
            FileAttributes fileAttributes)
        {
            nextFileSystem.SetFileAttributes(fileInfo, handleInfo, processName, creationTime, lastAccessTime, lastWriteTime, changeTime, fileAttributes);
        }

        /// <summary>
        /// canBeDeleted keeps whatever the next layer sets, unless an override changes it
        /// afterwards.
        /// </summary>
        public virtual void CanFileBeDeleted(
            CBFileInfo fileInfo,
            CBHandleInfo handleInfo,
            ref bool canBeDeleted)
        {
            nextFileSystem.CanFileBeDeleted(fileInfo, handleInfo, ref canBeDeleted);
        }

        public virtual void DeleteFile(CBFileInfo fileInfo, string processName)
        {
            nextFileSystem.DeleteFile(fileInfo, processName);
        }

        public virtual void SetFileSize(CBFileInfo fileInfo, string processName, long length)
        {
            nextFileSystem.SetFileSize(fileInfo, processName, length);
        }

        public virtual void Unmount()
        {
            nextFileSystem.Unmount();
        }

        /// <summary>
        /// The label, like the volume id below, comes back by ref from the next layer.
        /// </summary>
        public virtual void GetVolumeLabel(ref string volumeLabel)
        {
            nextFileSystem.GetVolumeLabel(ref volumeLabel);
        }

        public virtual void SetVolumeLabel(string volumeLabel)
        {
            nextFileSystem.SetVolumeLabel(volumeLabel);
        }

        public virtual void GetVolumeId(ref int volumeId)
        {
            nextFileSystem.GetVolumeId(ref volumeId);
        }

        public virtual void Ejected()
        {
            nextFileSystem.Ejected();
        }

        /// <summary>
        /// The three GetPath overloads each go to the matching overload of the next layer.
        /// caseInsensitiveFilename defaults to true here and is always passed on explicitly, so the
        /// next layer's own default does not apply.
        /// </summary>
        public virtual string GetPath(string relativeVirtualPath, bool isFile, bool caseInsensitiveFilename = true)
        {
            return nextFileSystem.GetPath(relativeVirtualPath, isFile, caseInsensitiveFilename);
        }

        public virtual string GetPath(string filename)
        {
            return nextFileSystem.GetPath(filename);
        }

        public virtual void IsDirectoryEmpty(CBFileInfo fileInfo, string directoryName, ref bool isEmpty)
        {
            nextFileSystem.IsDirectoryEmpty(fileInfo, directoryName, ref isEmpty);
        }

        /// <summary>
        /// Reaches the same next layer as EnumerateDirectory, as long as Chain was not called again
        /// in between.
        /// </summary>
        public virtual void CloseDirectoryEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo)
        {
            nextFileSystem.CloseDirectoryEnumeration(fileInfo, enumerationInfo);
        }

        public virtual void RenameOrMoveFile(CBFileInfo fileInfo, string processName, string newName)
        {
            nextFileSystem.RenameOrMoveFile(fileInfo, processName, newName);
        }

        /// <summary>
        /// securityDescriptor is a raw pointer handed on with its buffer length, and lengthNeeded
        /// comes back by ref from the next layer.
        /// </summary>
        public virtual void GetFileSecurity(CBFileInfo fileInfo, CBHandleInfo handleInfo, uint securityInformation, nint securityDescriptor, uint length, ref uint lengthNeeded)
        {
            nextFileSystem.GetFileSecurity(fileInfo, handleInfo, securityInformation, securityDescriptor, length, ref lengthNeeded);
        }

        public virtual void CloseHandles(string path)
        {
            nextFileSystem.CloseHandles(path);
        }

        public virtual string GetPath(CBFileInfo fileInfo, bool? isFile = null)
        {
            return nextFileSystem.GetPath(fileInfo, isFile);
        }

        /// <summary>
        /// The SecFile is whatever the next layer returns; an override can wrap or replace it
        /// before returning it.
        /// </summary>
        public virtual SecFile OpenSecFile(string physicalPath, string virtualPath, FileMode mode, FileSystemRights rights, string processName)
        {
            return nextFileSystem.OpenSecFile(physicalPath, virtualPath, mode, rights, processName);
        }

        public virtual void SetAllocationSize(CBFileInfo fileInfo, string processName, long length)
        {
            nextFileSystem.SetAllocationSize(fileInfo, processName, length);
        }

        /// <summary>
        /// Both sector counts come back by ref from the next layer.
        /// </summary>
        public virtual void GetVolumeSize(ref long totalNumberOfSectors, ref long numberOfFreeSectors)
        {
            nextFileSystem.GetVolumeSize(ref totalNumberOfSectors, ref numberOfFreeSectors);
        }

        public virtual void SetFileSecurity(CBFileInfo fileInfo, CBHandleInfo handleInfo, uint securityInformation, nint securityDescriptor, uint length)
        {
            nextFileSystem.SetFileSecurity(fileInfo, handleInfo, securityInformation, securityDescriptor, length);
        }

        /// <summary>
        /// As in EnumerateDirectory, the ref values describe one stream, with aNamedStreamFound set
        /// by the next layer.
        /// </summary>
        public virtual void EnumerateNamedStreams(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, ref string aStreamName, ref long aStreamSize, ref long aStreamAllocationSize, ref bool aNamedStreamFound)
        {
            nextFileSystem.EnumerateNamedStreams(fileInfo, handleInfo, enumerationInfo, ref aStreamName, ref aStreamSize, ref aStreamAllocationSize, ref aNamedStreamFound);
        }

        public virtual void CloseNamedStreamsEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo)
        {
            nextFileSystem.CloseNamedStreamsEnumeration(fileInfo, enumerationInfo);
        }
    }
}
