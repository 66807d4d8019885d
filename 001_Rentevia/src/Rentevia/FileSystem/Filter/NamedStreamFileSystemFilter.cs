/*
 * Serves named streams on the virtual drive by opening the matching stream on the backing path
 * through Fenvivia's file API; every non-stream request goes to the base FileSystemFilter.
 * OpenFile creates or reuses a NamedStreamContext stored in the file's UserContext pointer and
 * counts the opens, and CloseFile decrements that count, closing the stream and freeing the
 * pointer when it reaches zero. Read, write, size, time and flush calls use the context's stream
 * when one exists; otherwise they open a temporary stream and close it themselves. Stream
 * enumeration keeps an AlternateDataStreamContext in the enumeration's UserContext until
 * CloseNamedStreamsEnumeration disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;
using BC_FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileStream = Fenvivia.Common.IO.FileStream;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.FileSystem.Filter
{
    public class NamedStreamFileSystemFilter : FileSystemFilter
    {
        /// <summary>
        /// Shared by all instances. Every stream open, delete, time change and stream listing in
        /// this filter goes through it.
        /// </summary>
        private static readonly IFile s_file = new LoggingFileImpl();

        /// <summary>
        /// Holds each context currently stored in a file's UserContext, so the parameterless
        /// FlushFile can reach them all. A context is added on the first open of its file and
        /// removed when its counter reaches zero.
        /// </summary>
        private readonly List<NamedStreamContext> _namedStreamsOpened = new List<NamedStreamContext>();

        #region FileSystemFilter members

        /// <summary>
        /// On the first open of a named stream, when UserContext is still zero, the backing stream
        /// is opened with the requested mode and a new context is stored. Later opens reuse that
        /// context and only raise Counter. Example: two opens of one stream give Counter 2 and a
        /// single stream, and CloseFile must run twice before the stream closes. desiredAccess and
        /// shareMode are not passed on, because Open chooses its own rights and sharing.
        /// </summary>
        public override void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, BC_FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode)
        {
            if (!IsNamedStream(fileName))
            {
                base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
                return;
            }

            try
            {
                // A null context here means no stream has been opened for this file yet.
                var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
                if (context == null)
                {
                    var alternateStreamPath = GetAlternateDataStreamPath(fileName);
                    context = new NamedStreamContext(Open(alternateStreamPath, mode));
                }

                context.Counter++;

                // Checked separately so the pointer is written, and the context registered, only
                // once rather than on every reopen.
                if (fileInfo.UserContext == IntPtr.Zero)
                {
                    fileInfo.UserContext = context.GetIntPtr();
                    _namedStreamsOpened.Add(context);
                }

                // CloseFile frees this handle context under the same logging condition, so the two
                // checks must stay paired.
                if (Fenvivia.Common.Logging.Log.Enabled)
                {
                    handleInfo.UserContext = new EmptyContext().GetIntPtr();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void CleanupFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            // Named streams skip base cleanup; their stream stays open until CloseFile brings the
            // counter to zero.
            if (IsNamedStream(fileInfo))
            {
                return;
            }

            base.CleanupFile(fileInfo, handleInfo);
        }

        /// <summary>
        /// Undoes one OpenFile. When Counter reaches zero it closes the stream, stores what
        /// GetFreedZeroIntPtr returns back into UserContext, and removes the context from the flush
        /// list.
        /// </summary>
        public override void CloseFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.CloseFile(fileInfo, handleInfo);
                return;
            }

            try
            {
                // Requires a context stored by OpenFile for this file.
                var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);

                context.Counter--;
                if (context.Counter == 0)
                {
                    context.Stream.Close();

                    fileInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(fileInfo.UserContext);
                    _namedStreamsOpened.Remove(context);
                }

                if (Fenvivia.Common.Logging.Log.Enabled)
                {
                    handleInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(handleInfo.UserContext);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Seeks to the requested offset on every call because one stream serves all handles of the
        /// file. bytesRead takes whatever Read returns.
        /// </summary>
        public override void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
                return;
            }

            FileStream stream = null;
            var shouldDisposeStream = false;
            try
            {
                // shouldDisposeStream is set only when GetStream opened a temporary stream, so the
                // finally block never closes the shared context stream.
                stream = GetStream(fileInfo, out shouldDisposeStream);
                stream.Seek(offset, SeekOrigin.Begin);
                bytesRead = stream.Read(buffer, 0, bytesToRead);

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (shouldDisposeStream && stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Reports all of bytesToWrite as written once Write returns; if Write throws, the
        /// exception propagates and bytesWritten is not set.
        /// </summary>
        public override void WriteFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToWrite, ref int bytesWritten)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.WriteFile(fileInfo, offset, buffer, bytesToWrite, ref bytesWritten);
                return;
            }

            FileStream stream = null;
            var shouldDisposeStream = false;
            try
            {
                stream = GetStream(fileInfo, out shouldDisposeStream);
                stream.Seek(offset, SeekOrigin.Begin);
                stream.Write(buffer, 0, bytesToWrite);
                bytesWritten = bytesToWrite;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (shouldDisposeStream && stream != null)
                {
                    stream.Close();
                }
            }
        }

        public override void SetFileSize(CBFileInfo fileInfo, string processName, long length)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.SetFileSize(fileInfo, processName, length);
                return;
            }

            FileStream stream = null;
            bool shouldDisposeStream = false;
            try
            {
                stream = GetStream(fileInfo, out shouldDisposeStream);
                // The stream is resized directly, with the same rule for temporary streams as
                // ReadFile.
                stream.SetLength(length);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (shouldDisposeStream && stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// For named streams the request is accepted without any change.
        /// </summary>
        public override void SetAllocationSize(CBFileInfo fileInfo, string processName, long length)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.SetAllocationSize(fileInfo, processName, length);
                return;
            }
        }

        /// <summary>
        /// Only the creation, access and write times are applied to the stream; changeTime and the
        /// attribute bits are not used for named streams.
        /// </summary>
        public override void SetFileAttributes(CBFileInfo fileInfo, CBHandleInfo handleInfo, string processName, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime, DateTime changeTime, BC_FileAttributes fileAttributes)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.SetFileAttributes(fileInfo, handleInfo, processName, creationTime, lastAccessTime, lastWriteTime, changeTime, fileAttributes);
                return;
            }

            FileStream stream = null;
            bool shouldDisposeStream = false;
            try
            {
                stream = GetStream(fileInfo, out shouldDisposeStream);
                s_file.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime);

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (shouldDisposeStream && stream != null)
                {
                    stream.Close();
                }
            }

        }


        /// <summary>
        /// Flushes every named stream this instance holds open, then lets the base filter flush.
        /// </summary>
        public override void FlushFile()
        {
            foreach (var aNamedStreamsOpened in _namedStreamsOpened)
            {
                FlushFile(aNamedStreamsOpened);
            }
            base.FlushFile();
        }

        public override void FlushFile(CBFileInfo fileInfo)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.FlushFile(fileInfo);
                return;
            }

            try
            {
                var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
                // FlushFile(context) skips a null context, so a file with no stored context does
                // nothing here.
                FlushFile(context);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void FlushFile(NamedStreamContext context)
        {
            if (context != null)
            {
                context.Stream.Flush();
            }
        }

        public override void CanFileBeDeleted(CBFileInfo fileInfo, CBHandleInfo handleInfo, ref bool canBeDeleted)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.CanFileBeDeleted(fileInfo, handleInfo, ref canBeDeleted);
                return;
            }

            // Named streams are reported deletable without consulting the base filter.
            canBeDeleted = true;
        }

        public override void DeleteFile(CBFileInfo fileInfo, string processName)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.DeleteFile(fileInfo, processName);
                return;
            }

            try
            {
                // Failures are logged as warnings and rethrown to the caller.
                var fileName = GetAlternateDataStreamPath(fileInfo.FileName);
                s_file.Delete(fileName, false);
            }
            catch (Exception e)
            {
                Fenvivia.Common.Logging.Log.FileSystem.Warn(e);
                throw;
            }
        }

        /// <summary>
        /// Called repeatedly for one file. Each call returns the next stream with a non-empty name
        /// from a context created on the first call and kept in enumerationInfo.UserContext. When
        /// the streams are exhausted, the call ends with namedStreamFound false.
        /// </summary>
        public override void EnumerateNamedStreams(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, ref string streamName, ref long streamSize, ref long streamAllocationSize, ref bool namedStreamFound)
        {
            if (fileInfo.FileName == Constants.DESKTOP_INI)
            {
                namedStreamFound = false;
                return;
            }

            try
            {
                var context = (AlternateDataStreamContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext);
                if (context == null)
                {
                    context = new AlternateDataStreamContext(GetPath(fileInfo.FileName, true, true));
                    enumerationInfo.UserContext = context.GetIntPtr();
                }

                namedStreamFound = false;
                while (context.GetNextAlternateDataStreamInfo(out var info))
                {
                    if (string.IsNullOrEmpty(info.StreamName))
                    {
                        continue;
                    }
                    // Names are returned with NAMED_STREAM_SEPARATOR in front, and the allocation
                    // size is reported equal to the stream size.
                    streamName = string.Concat(Constants.NAMED_STREAM_SEPARATOR, info.StreamName);
                    streamSize = info.StreamSize;
                    streamAllocationSize = info.StreamSize;
                    namedStreamFound = true;

                    break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void CloseNamedStreamsEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo)
        {
            // A zero pointer or a missing context means enumeration never started, so there is
            // nothing to dispose.
            if (enumerationInfo.UserContext == IntPtr.Zero)
            {
                return;
            }

            var context = (AlternateDataStreamContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext);
            if (context == null)
            {
                return;
            }

            context.Dispose();
            enumerationInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(enumerationInfo.UserContext);
        }

        /// <summary>
        /// For a named stream, looks up the stream by name among the backing file's streams. A
        /// match is reported with fileId 0, one hard link, the current UTC time for three
        /// timestamps and the stream's size as both size and allocation. fileAttributes,
        /// changeTime, shortFileName, isEncrypted and onDemandState keep the caller's values.
        /// </summary>
        public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref int hardLinkCount, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            if (!IsNamedStream(fileName))
            {
                base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref hardLinkCount, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);
                return;
            }

            // Set before any early return, so every exit without a match reports not found,
            // including paths that start with the global drive letter.
            fileExists = false;

            if (fileName.StartsWith($"{Constants.GLOBAL_DRIVE_LETTER}:"))
            {
                return;
            }

            try
            {
                var filePath = GetContainingAlternateStreamPath(fileName);

                var streamName = Path.GetNamedStreamName(fileName);

                // The name comparison uses string ==, which is ordinal and case-sensitive: a
                // requested stream "s" does not match a stored "S".
                var resultInfo = s_file.GetAlternateDataStreamInfos(filePath).FirstOrDefault(
                    info => info.StreamName == streamName
                    );

                if (resultInfo == null)
                {
                    return;
                }

                fileExists = true;
                fileId = 0;
                hardLinkCount = 1;
                creationTime = DateTime.UtcNow;
                lastAccessTime = DateTime.UtcNow;
                lastWriteTime = DateTime.UtcNow;
                allocationSize = resultInfo.StreamSize;
                size = resultInfo.StreamSize;
                realFileName = string.Concat(Constants.NAMED_STREAM_SEPARATOR, resultInfo.StreamName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region private

        private static bool IsNamedStream(string fileName)
        {
            // DESKTOP_INI is excluded so it is never handled as a stream, whatever
            // IsNamedStreamName says.
            return fileName != null && fileName != Constants.DESKTOP_INI && Path.IsNamedStreamName(fileName);
        }

        private static bool IsNamedStream(CBFileInfo fileInfo)
        {
            return IsNamedStream(fileInfo.FileName);
        }

        /// <summary>
        /// Returns the context's open stream when there is one. Otherwise it opens the stream
        /// afresh with FileMode.Open and sets the flag that tells the caller to close it.
        /// </summary>
        private FileStream GetStream(CBFileInfo fileInfo, out bool shouldDisposeStream)
        {
            shouldDisposeStream = false;

            var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
            if (context?.Stream != null)
            {
                return context.Stream;
            }

            var path = GetAlternateDataStreamPath(fileInfo.FileName);
            var stream = Open(path, FileMode.Open);
            shouldDisposeStream = true;
            return stream;
        }

        /// <summary>
        /// Asks first for full read, write and delete rights. If that throws
        /// UnauthorizedAccessException, it retries with read, attribute, delete, permission and
        /// synchronize rights but no write rights. Both attempts share ReadWriteDelete.
        /// </summary>
        private FileStream Open(string path, FileMode fileMode)
        {
            try
            {
                return s_file.Open(path, fileMode, FileSystemRights.ReadWriteDelete, FileShare.ReadWriteDelete,
                    FileFlags.SequentialScan, BC_FileAttributes.None);
            }
            catch (UnauthorizedAccessException)
            {
                return s_file.Open(path, fileMode, FileSystemRights.ReadData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions |
                    FileSystemRights.Synchronize, FileShare.ReadWriteDelete, FileFlags.SequentialScan, BC_FileAttributes.None);
            }
        }

        /// <summary>
        /// Splits on every colon and uses only the first two parts. For example, "dir\a.txt:s"
        /// becomes GetPath("dir\a.txt") plus the separator plus "s", and any text after a second
        /// colon is dropped.
        /// </summary>
        private string GetAlternateDataStreamPath(string fileName)
        {
            var pathParts = fileName.Split(':');
            return GetPath(pathParts[0]) + Constants.NAMED_STREAM_SEPARATOR + pathParts[1];
        }

        private string GetContainingAlternateStreamPath(string fileName)
        {
            // Same split, keeping only the base file part mapped through GetPath.
            var pathParts = fileName.Split(':');
            return GetPath(pathParts[0]);
        }

        #endregion
    }
}
