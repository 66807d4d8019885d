/*
 * Extension methods that copy AlphaFS descriptions of file-system entries and alternate data
 * streams into the program's own common IO types, field by field.
 */
using Alphaleonis.Win32.Filesystem;
using IOAlphaFS = Alphaleonis.Win32.Filesystem;
using IOFenvivia = Fenvivia.Common.IO;

internal static class FileInfoConverter
{
    #region AlphaFS

    internal static IOFenvivia.FileSystemEntryInfo ToCommonEntryInfo(this FileSystemEntryInfo source)
    {
        // Attributes and ReparsePointTag are cast between enums by numeric value, so each enum
        // pair must share the same numbers. Creation, last access and last write times carry over.
        var result = new IOFenvivia.FileSystemEntryInfo
        {
            Attributes = (IOFenvivia.FileAttributes)source.Attributes,
            Created = source.CreationTime,
            FileName = source.FileName,
            FileSize = source.FileSize,
            ReparsePointTag = (IOFenvivia.ReparsePointTag)source.ReparsePointTag,
            FullPath = source.FullPath,
            LastAccessed = source.LastAccessTime,
            LastModified = source.LastWriteTime
        };
        return result;
    }

    #endregion

    #region Fenvivia

    internal static IOFenvivia.AlternateDataStreamInfo ToCommonStreamInfo(this IOAlphaFS.AlternateDataStreamInfo source)
    {
        // Size becomes StreamSize; the path and name copy over unchanged.
        var result = new IOFenvivia.AlternateDataStreamInfo
        {
            FullPath = source.FullPath,
            StreamName = source.StreamName,
            StreamSize = source.Size,
        };
        return result;
    }

    #endregion

}
