using System;
using Fenvivia.Common.Logging;
using Fenvivia.Common.IO;
using AlphaFS = Alphaleonis.Win32.Filesystem;

/// <summary>
/// Each change is registered as an expected watcher event before the disk operation, so the watcher
/// can recognise the self-caused change notifications.
/// </summary>
internal class DirectoryWatcherAwareFile : FileImpl
{
    public DirectoryWatcherAwareFile()
    {
    }

    #region Overrides of FileImpl

    /// <summary>
    /// Sets the file attributes.
    /// </summary>
    /// <param name="path">The file path.</param>
    /// <param name="attributes">The attributes to set.</param>
    public override void SetAttributes(string path, FileAttributes attributes)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
        base.SetAttributes(path, attributes);
    }

    /// <summary>
    /// Copies the specified source file to the destination.
    /// </summary>
    /// <param name="sourcePath">The source path.</param>
    /// <param name="destinationPath">The destination path.</param>
    /// <param name="copyOptions">The copy options.</param>
    /// <param name="overwriteExisting">if set to <c>true</c> overwrites an existing file.</param>
    public override void Copy(string sourcePath, string destinationPath, CopyOptions copyOptions, bool overwriteExisting)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(sourcePath, destinationPath);
        base.Copy(sourcePath, destinationPath, copyOptions, overwriteExisting);
    }

    /// <summary>
    /// Deletes the file.
    /// </summary>
    /// <param name="path">The file path.</param>
    /// <param name="ignoreNotExisting">if set to <c>true</c> any resulting FileNotFoundExceptions are ignored.</param>
    public override void Delete(string path, bool ignoreNotExisting)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
        base.Delete(path, ignoreNotExisting);
    }
#endregion
    #region Overrides of FileImpl

    public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
        base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
    }

    public override void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
    {
        // The stream must be the wrapper returned by Open below. Any other FileStream throws
        // InvalidCastException.
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(((DirectoryWatcherAwareFileStreamImpl)stream).FullPath);
        base.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime);
    }

    public override FileStream Open(string path, FileMode mode, Fenvivia.Common.IO.FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
        FileStream fileStream = base.Open(path, mode, rights, share, flags, attributes);
        // The wrapper remembers the path so later stream-based calls can register events for it.
        return new DirectoryWatcherAwareFileStreamImpl(path, (FileStreamImpl)fileStream);
    }
    public override void Move(FileStream sourceStream, string destinationPath)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(((DirectoryWatcherAwareFileStreamImpl)sourceStream).FullPath, destinationPath);
        base.Move(sourceStream, destinationPath);
        ((DirectoryWatcherAwareFileStreamImpl)sourceStream).FullPath = destinationPath;
    }

    public override void Move(string sourcePath, string destinationPath, MoveFileOptions moveOptions)
    {
        DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(sourcePath, destinationPath);
        base.Move(sourcePath, destinationPath, moveOptions);
    }

    #endregion
}
