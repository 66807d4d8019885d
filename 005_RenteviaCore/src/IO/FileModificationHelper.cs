namespace Rentevia.Core.IO
{
    using System;
    using System.Threading;

    using Rentevia.Desktop.IO;

    using Fenvivia.Common;
    using Fenvivia.Common.IO;

    using Annotations;

    public static class FileModificationHelper
    {
        /// <summary>
        /// Path overload: the file is opened with read and delete rights and shared for read, write
        /// and delete so it can be moved while open.
        /// </summary>
        public static void FailsafeModifyFile(
            string path, 
            [CanBeNull] Func<FileStream, FileStream, Tuple<long, long>> beforeCopy = null,
            [CanBeNull] Action<FileStream, FileStream> afterCopy = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // We call it futureInputFileStream because we first write it to a temporary location. If we are successfull we delete and replace the original file.
            // If we fail for whatever reason we don't touch the file at this point, leaving it in an uncorrupted state.
            var openParameters = new OpenParameters(FileSystemRights.Read | FileSystemRights.Delete, FileShare.Read | FileShare.Write | FileShare.Delete, FileFlags.None, default(FileAttributes));

            // Use the scope variable futureInputFileStream so that when we replace its basefile we don't invalidate the existing filestream
            using (FileStream futureInputFileStream = File.Open(path, FileMode.Open, openParameters.Rights, openParameters.Share, FileFlags.None, default(FileAttributes)))
            {
                // The reopened stream returned by the inner call is disposed immediately.
                using (FailsafeModifyFile(futureInputFileStream, openParameters, path, beforeCopy, afterCopy, cancellationToken))
                {
                    // Just dispose all streams, we don't need them
                }
            }
        }

        [NotNull]
        public static FileStream FailsafeModifyFile(
            FileStream inputFileStream,
            OpenParameters reopenFileStreamParameters,
            string path,
            [CanBeNull] Func<FileStream, FileStream, Tuple<long, long>> beforeCopy = null,
            [CanBeNull] Action<FileStream, FileStream> afterCopy = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            FileStream reopenedFutureInputFileStream;
            // Size, attributes and modification time are captured before any change so they can be
            // restored afterwards.
            FileSystemEntryInfo entry = File.GetFileSystemEntryInfo(path);

            if (entry == null)
            {
                throw new FileNotFoundException(string.Format("Can't send path '{0}' to destination because it doesn't exists", path));
            }

            var directory = Path.GetDirectoryName(path);
            // Both temporary names sit in the target's directory, so the later moves stay on one
            // volume.
            var tempOutputPath = Path.MakeUnique(Path.Combine(directory, FilenameHelper.AddRenteviaExtension(Path.GetRandomFileName())));
            var tempInputPath = Path.MakeUnique(Path.Combine(directory, FilenameHelper.AddRenteviaExtension(Path.GetRandomFileName())));

            var success = false;

            try
            {
                using (FileStream writingFileStream = File.Open(tempOutputPath, FileMode.CreateNew, FileSystemRights.Read | FileSystemRights.Write, FileShare.Read, FileFlags.None, default(FileAttributes)))
                {
                    long readOffset = 0;
                    long writeOffset = 0;

                    cancellationToken.ThrowIfCancellationRequested();
                    if (beforeCopy != null)
                    {
                        // beforeCopy may write a new header; it returns (read offset, write
                        // offset), which is where copying of the remaining data resumes.
                        var offsets = beforeCopy(inputFileStream, writingFileStream);
                        readOffset = offsets.Item1;
                        writeOffset = offsets.Item2;
                    }

                    cancellationToken.ThrowIfCancellationRequested();

                    // Size difference between the new and old headers. Example: read 100 and write
                    // 164 give 64, so a 1000-byte file is pre-sized to 1064.
                    var offset = (int)(writeOffset - readOffset);
                    writingFileStream.SetLength(entry.FileSize + offset);

                    cancellationToken.ThrowIfCancellationRequested();

                    long position = 0;
                    const int bufferLength = 4 * 1024 * 1024;
                    var lastBuffer = new byte[bufferLength];
                    // position is still 0 here, so both streams start at their own offsets.
                    inputFileStream.Seek(readOffset + position, SeekOrigin.Begin);
                    writingFileStream.Seek(writeOffset + position, SeekOrigin.Begin);
                    while (true)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        var bytesRead = inputFileStream.Read(lastBuffer, 0, bufferLength);

                        if (bytesRead < 0)
                        {
                            throw new IOException("Could not read file");
                        }

                        // Zero bytes means end of input; the loop copies everything after
                        // readOffset.
                        if (bytesRead == 0)
                        {
                            break;
                        }

                        writingFileStream.Write(buffer: lastBuffer, offset: 0, count: bytesRead);
                        position += bytesRead;
                    }

                    cancellationToken.ThrowIfCancellationRequested();

                    // Runs after the body copy while both streams are still open, e.g. to append
                    // trailing data.
                    afterCopy?.Invoke(inputFileStream, writingFileStream);
                }

                // Last cancellation point; after the moves begin, the swap is completed or rolled
                // back.
                cancellationToken.ThrowIfCancellationRequested();

                // Move the original aside. The file data can now safely put into it's place and it doesn't have to be delete.
                File.Move(inputFileStream, tempInputPath);

                // Replace the original indiscriminately with our properly encrypted data
                File.Move(tempOutputPath, path, MoveFileOptions.ReplaceExisting);

                // Temporary input file is not needed anymore
                inputFileStream.Close(); // Close temporary file stream.
                inputFileStream = null;  // This prevents the finally{} from messing things up.
                File.Delete(tempInputPath, true);

                // Attributes and modification time are restored after the replace because the new
                // file carries the temporary file's values.
                File.SetAttributes(path, entry.Attributes);
                RevertModificationDate(path, entry.LastModified);

                // Reopen the future input stream
                reopenedFutureInputFileStream = File.Open(path, FileMode.Open, reopenFileStreamParameters.Rights, reopenFileStreamParameters.Share, reopenFileStreamParameters.Flags, reopenFileStreamParameters.Attributes);

                success = true; // There where no unexpected errors. We are done.
            }
            finally
            {
                if (!success)
                {
                    // The original was already moved aside, so it must be put back at path.
                    if (File.Exists(tempInputPath)) // Most of the file was already replaced.
                    {
                        if (inputFileStream != null) // But not quite. We still have a filestream for that file that needs to be preserved.
                        {
                            File.Move(inputFileStream, path); // Restore the last bit that was missing from the original.
                        }
                        else // All the data has been moved.
                        {
                            File.Move(tempInputPath, path, MoveFileOptions.ReplaceExisting); // Restore the data from the temporary location.
                        }
                    }

                    // Runs even when no move happened, so an aborted copy leaves no temporary
                    // file.
                    File.DeleteIfExists(tempOutputPath); // Remove the temporary file, it probably is corrupted at this point.
                }
            }

            return reopenedFutureInputFileStream;
        }

        public static void RevertModificationDate(string path, DateTime previousModificationDate)
        {
            // Unless the setting is on, the time is set 10 seconds later than the original, e.g.
            // 12:00:00 becomes 12:00:10; MinValue leaves the creation and access times unchanged.
            File.SetFileTime(path, DateTime.MinValue, DateTime.MinValue, DefaultRenteviaSettings.Instance.VolumeSettings.RevertModificationDateOnPermissionChange ? previousModificationDate : previousModificationDate.AddSeconds(10));
        }

        public class OpenParameters
        {
            public OpenParameters(FileSystemRights rights = FileSystemRights.Read | FileSystemRights.Write, FileShare share = FileShare.None, FileFlags flags = FileFlags.None, FileAttributes attributes = default(FileAttributes))
            {
                Rights = rights;
                Share = share;
                Flags = flags;
                Attributes = attributes;
            }

            /// <summary>
            /// Mode is never assigned by the constructor, so it always holds the default FileMode
            /// value.
            /// </summary>
            public FileMode Mode { get; }

            public FileSystemRights Rights { get; }

            public FileShare Share { get; }

            public FileFlags Flags { get; }

            public FileAttributes Attributes { get; }
        }
    }
}
