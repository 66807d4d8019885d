/*
 * Routes virtual-file-system callbacks for names that carry a named stream to the matching
 * alternate data stream on disk, and passes every other name, including the root "\\", to the base
 * VirtualFileOperations. OpenFile creates or reuses a NamedStreamContext held in
 * fileInfo.UserContext and counts the opens. CloseFile undoes one count and closes the stream when
 * the count reaches zero. Read, write, length and time calls use that shared stream, or open a
 * temporary one through GetStream and close it when done. Stream enumeration keeps an
 * AlternateDataStreamContext in the enumeration's UserContext across calls until
 * CloseNamedStreamsEnumeration disposes it.
 */
using System;
using System.Linq;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileShare = Fenvivia.Common.IO.FileShare;
using FileStream = Fenvivia.Common.IO.FileStream;
using Path = Fenvivia.Common.IO.Path;
using Rentevia.FileSystem;
using CBFS_Connect;
using Rentevia.Core;

namespace Rentevia.Desktop
{

    public class NamedStreamFileOperations : VirtualFileOperations
    {
        /// <summary>
        /// One static instance serves every NamedStreamFileOperations, and all physical stream work
        /// goes through it: open, delete, setting times and listing streams.
        /// </summary>
        private static readonly IFile _loggingFile = new LoggingFileImpl();


        public NamedStreamFileOperations(Volume volume, RenteviaCore core, IFileSystemDelegate fsDelegate) : base(volume, core, fsDelegate)
        {
        }

        /// <summary>
        /// The file-level UserContext is shared by all handles to the same stream name, so a second
        /// open reuses the first open's stream and ignores its own mode.
        /// </summary>
        public override void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, Fenvivia.Common.IO.FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode)
        {
            if (!IsNamedStream(fileName))
            {
                base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
                return;
            }

            try
            {

                // A null context is treated as the first open of this stream, so the physical
                // stream is opened with the caller's mode.
                var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);

                if (context == null)
                {

                    var physicalPath = GetFullString(fileName);

                    var fileStream = OpenStream(physicalPath, mode);

                    context = new NamedStreamContext(fileStream);
                }

                // Each open adds one, and CloseFile subtracts one and closes the stream only at
                // zero. Example: two opens give 2, the first close leaves 1 with the stream still
                // open, and the second close gives 0 and closes it.
                context.Counter += 1;
                // The pointer is stored only on first open, so a context that is already attached
                // is never replaced.
                if (fileInfo.UserContext == IntPtr.Zero)
                {
                    fileInfo.UserContext = context.GetIntPtr();
                }
                if (Log.Enabled)
                {
                    // CloseFile frees the handle context under the same Log.Enabled test, so the
                    // flag has to read the same at open and close for the free to match the
                    // allocation.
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
            // Nothing is released here for named streams; the shared stream is closed only in
            // CloseFile once its counter drops to zero.
            if (IsNamedStream(fileInfo))
            {
                // do nothing
                return;
            }

            base.CleanupFile(fileInfo, handleInfo);
        }

        public override void CloseFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.CloseFile(fileInfo, handleInfo);
                return;
            }

            try
            {
                // No null check is made here, so this relies on OpenFile having attached a context
                // to this file.
                var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);

                context.Counter -= 1;

                if (context.Counter == 0)
                {
                    context.Stream.Close();
                    // The freed pointer is stored back, so a later OpenFile finds no context and
                    // opens the physical stream again.
                    fileInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(fileInfo.UserContext);
                }

                if (Log.Enabled)
                {
                    handleInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(handleInfo.UserContext);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
                return;
            }

            FileStream stream = null;
            bool isNewlyCreated = false;

            try
            {
                // When no open context exists, GetStream opens a temporary stream and sets
                // isNewlyCreated; only that temporary stream is closed in finally, so the shared
                // stream stays open for other handles.
                stream = GetStream(fileInfo, out isNewlyCreated);

                // The shared stream's position carries over between calls, so every request seeks
                // to its absolute offset first.
                stream.Seek(offset, SeekOrigin.Begin);

                // Near the end of the stream fewer bytes than bytesToRead may be returned, and
                // that smaller count is what gets reported.
                bytesRead = stream.Read(buffer, 0, bytesToRead);

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (isNewlyCreated)
                {
                    stream?.Close();
                }
            }
        }

        public override void WriteFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToWrite, ref int bytesWritten)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.WriteFile(fileInfo, offset, buffer, bytesToWrite, ref bytesWritten);
                return;
            }

            FileStream stream = null;
            bool isNewlyCreated = false;

            try
            {
                stream = GetStream(fileInfo, out isNewlyCreated);

                stream.Seek(offset, SeekOrigin.Begin);

                stream.Write(buffer, 0, bytesToWrite);
                // The full count is reported because Write either writes every byte or throws.
                bytesWritten = bytesToWrite;

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (isNewlyCreated)
                {
                    stream?.Close();
                }
            }
        }

        public override void SetEndOfFile(CBFileInfo fileInfo, string processName, long length)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.SetEndOfFile(fileInfo, processName, length);
                return;
            }

            FileStream stream = null;
            bool isNewlyCreated = false;

            try
            {
                stream = GetStream(fileInfo, out isNewlyCreated);


                // SetLength either truncates the stream or extends it to the given length.
                stream.SetLength(length);

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (isNewlyCreated)
                {
                    stream?.Close();
                }
            }
        }

        public override void SetFileAttributes(CBFileInfo fileInfo, CBHandleInfo handleInfo, string processName, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime, DateTime changeTime, FileAttributes fileAttributes)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.SetFileAttributes(fileInfo, handleInfo, processName, creationTime, lastAccessTime, lastWriteTime, changeTime, fileAttributes);
                return;
            }

            FileStream stream = null;
            bool isNewlyCreated = false;

            try
            {
                stream = GetStream(fileInfo, out isNewlyCreated);

                // Only the creation, access and write times reach the physical stream; changeTime
                // and fileAttributes are ignored for named streams.
                _loggingFile.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (isNewlyCreated)
                {
                    stream?.Close();
                }
            }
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
                // A flush with no open context does nothing, since there is no buffered stream to
                // flush.
                if (context == null)
                {
                    return;
                }

                context.Stream.Flush();
            }
            catch (Exception)
            {
                throw;
            }
        }


        public override void CanFileBeDeleted(CBFileInfo fileInfo, CBHandleInfo handleInfo, ref bool canBeDeleted)
        {
            if (!IsNamedStream(fileInfo))
            {
                base.CanFileBeDeleted(fileInfo, handleInfo, ref canBeDeleted);
                return;
            }

            // Named streams are always reported as deletable, without asking the base class.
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
                var physicalPath = GetFullString(fileInfo.FileName);

                // The physical path includes the stream part, so the stream is deleted and the
                // base file is left in place.
                _loggingFile.Delete(physicalPath, false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This is called repeatedly for one file, and each call yields at most one stream; the
        /// cursor lives in enumerationInfo.UserContext between calls.
        /// </summary>
        public void EnumerateNamedStreams(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBNamedStreamsEnumerationInfo enumerationInfo, ref string streamName, ref long streamSize, ref long streamAllocationSize, ref bool namedStreamFound)
        {
            // The root is not a file, so it is reported as having no streams.
            if (fileInfo.FileName == "\\")
            {
                namedStreamFound = false;
                return;
            }

            try
            {
                var context = (AlternateDataStreamContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext);

                if (context == null)
                {
                    var path = GetPath(fileInfo.FileName, true, true);
                    context = new AlternateDataStreamContext(path);

                    enumerationInfo.UserContext = context.GetIntPtr();
                }

                // This is reset before the loop, so once the cursor is exhausted the call reports
                // that no further stream was found.
                namedStreamFound = false;

                while (context.GetNextAlternateDataStreamInfo(out var info))
                {

                    // Entries without a stream name are skipped, so only named streams are
                    // returned.
                    if (string.IsNullOrEmpty(info.StreamName))
                    {
                        continue;
                    }

                    // The name is reported with a "::$DATA" prefix; a stream named "meta" becomes
                    // "::$DATAmeta".
                    streamName = "::$DATA" + info.StreamName;
                    streamSize = info.StreamSize;
                    // The allocation size is reported as equal to the stream size.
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

        public void CloseNamedStreamsEnumeration(CBFileInfo fileInfo, CBNamedStreamsEnumerationInfo enumerationInfo)
        {
            // It returns early when no enumeration context was ever created, and also when the
            // pointer yields none.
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

        public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime, ref long endOfFile, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref uint numberOfLinks, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            if (!IsNamedStream(fileName))
            {
                base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes, ref numberOfLinks, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);
                return;
            }

            // The stream is presumed missing, so every early return below reports that it does not
            // exist.
            fileExists = false;

            // what the hell are those streams, windows ask for them and they cause the system to call this method TONS of times

            if (fileName.StartsWith(@"~"))
            {
                // The stream is reported as missing without touching the physical file.
                return;
            }

            try
            {
                var searchedStreamName = Path.GetNamedStreamName(fileName);

                // This is the base file's physical path with the stream part dropped; its streams
                // are listed and searched by name.
                var physicalPath = GetNamedStreamPath(fileName);

                var streams = _loggingFile.GetAlternateDataStreamInfos(physicalPath);

                // The match is an exact, case-sensitive string comparison against the stream name
                // taken from fileName.
                var namedStream = streams.FirstOrDefault(p => p.StreamName == searchedStreamName);

                if (namedStream == null)
                {
                    return;
                }

                fileExists = true;

                // The id, link count and timestamps are fixed values, with all three times set to
                // now in UTC rather than read from disk.
                fileId = 0;
                numberOfLinks = 1;
                creationTime = DateTime.UtcNow;
                lastAccessTime = DateTime.UtcNow;
                lastWriteTime = DateTime.UtcNow;
                allocationSize = namedStream.StreamSize;
                endOfFile = namedStream.StreamSize;
                realFileName = "::$DATA" + namedStream.StreamName;

            }
            catch (Exception)
            {
                throw;
            }

        }

        private bool IsNamedStream([NotNull] string fileName)
        {
            // The root "\\" never counts as a named stream, whatever Path.IsNamedStreamName says.
            return fileName != "\\" && Path.IsNamedStreamName(fileName);
        }

        private bool IsNamedStream([CanBeNull] CBFileInfo fileInfo)
        {
            // A null fileInfo gives false, so the calling override forwards to the base class.
            return fileInfo != null && IsNamedStream(fileInfo.FileName);
        }

        /// <summary>
        /// It returns the open context's stream when one exists; otherwise it opens the stream with
        /// FileMode.Open and sets isNewlyCreated, which tells the caller that it owns the stream
        /// and must close it.
        /// </summary>
        private FileStream GetStream(CBFileInfo fileInfo, out bool isNewlyCreated)
        {
            isNewlyCreated = false;
            var context = (NamedStreamContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);

            if (context?.Stream != null)
            {
                return context.Stream;
            }

            var physicalPath = GetFullString(fileInfo.FileName);

            var fileStream = OpenStream(physicalPath, FileMode.Open);
            isNewlyCreated = true;
            return fileStream;
        }

        /// <summary>
        /// It first asks for read and write access. On UnauthorizedAccessException it retries
        /// without the WriteData, AppendData, WriteAttributes and WriteExtendedAttributes rights,
        /// so the stream returned may not be writable. Read, write and delete sharing lets other
        /// opens of the same stream coexist.
        /// </summary>
        private FileStream OpenStream(string physicalPath, FileMode mode)

        {
            try
            {
                return _loggingFile.Open(physicalPath, mode, Fenvivia.Common.IO.FileSystemRights.ReadData | Fenvivia.Common.IO.FileSystemRights.WriteData | Fenvivia.Common.IO.FileSystemRights.AppendData | Fenvivia.Common.IO.FileSystemRights.ReadExtendedAttributes | Fenvivia.Common.IO.FileSystemRights.WriteExtendedAttributes | Fenvivia.Common.IO.FileSystemRights.ReadAttributes | Fenvivia.Common.IO.FileSystemRights.WriteAttributes | Fenvivia.Common.IO.FileSystemRights.Delete | Fenvivia.Common.IO.FileSystemRights.ReadPermissions | Fenvivia.Common.IO.FileSystemRights.Synchronize, Fenvivia.Common.IO.FileShare.Read | Fenvivia.Common.IO.FileShare.Write | Fenvivia.Common.IO.FileShare.Delete, Fenvivia.Common.IO.FileFlags.SequentialScan, default(Fenvivia.Common.IO.FileAttributes));
            }
            catch (UnauthorizedAccessException)
            {
                // client may not use admin privileges -> try fail save approach
                return _loggingFile.Open(physicalPath, mode, Fenvivia.Common.IO.FileSystemRights.ReadData | Fenvivia.Common.IO.FileSystemRights.ReadExtendedAttributes | Fenvivia.Common.IO.FileSystemRights.ReadAttributes | Fenvivia.Common.IO.FileSystemRights.Delete | Fenvivia.Common.IO.FileSystemRights.ReadPermissions | Fenvivia.Common.IO.FileSystemRights.Synchronize, Fenvivia.Common.IO.FileShare.Read | Fenvivia.Common.IO.FileShare.Write | Fenvivia.Common.IO.FileShare.Delete, Fenvivia.Common.IO.FileFlags.SequentialScan, default(Fenvivia.Common.IO.FileAttributes));

            }
        }

        /// <summary>
        /// Example: "\\doc.txt:meta" splits into "\\doc.txt" and "meta", giving
        /// GetPath("\\doc.txt") + "::$DATAmeta".
        /// </summary>
        private string GetFullString(string fileName)
        {
            // At least one ':' is required, or index 1 is out of range; callers pass only names
            // that passed IsNamedStream. Any segments after the second, such as a ":$DATA" suffix,
            // are dropped.
            var splittedString = fileName.Split(':');

            var fullString = GetPath(splittedString[0]) + "::$DATA" + splittedString[1];

            return fullString;
        }

        private string GetNamedStreamPath(string fileName)
        {
            var splittedString = fileName.Split(':');

            // Only the part before the first ':' is mapped, so the result names the base file that
            // holds the stream.
            var path = GetPath(splittedString[0]);

            return path;
        }

    }

}
