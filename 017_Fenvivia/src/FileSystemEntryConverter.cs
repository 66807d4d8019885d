/*
 * Maps an Alphaleonis.Win32.Filesystem entry onto the library's own FileSystemEntryInfo by
 * assigning eight properties one to one. A null argument throws NullReferenceException.
 */
using System;

using Fenvivia.Common.IO;

internal static class FileSystemEntryConverter
{
    internal static FileSystemEntryInfo Convert(Alphaleonis.Win32.Filesystem.FileSystemEntryInfo fsei)
    {
        return new FileSystemEntryInfo()
        {
            AlternateFileName = fsei.AlternateFileName,
            Attributes = fsei.Attributes,
            Created = fsei.Created,
            FileName = fsei.FileName,
            FileSize = fsei.FileSize,
            FullPath = fsei.FullPath,
            LastAccessed = fsei.LastAccessed,
            LastModified = fsei.LastModified,
        };
    }
}
