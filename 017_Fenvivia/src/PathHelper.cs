using Alphaleonis.Win32.Filesystem;
using System;
using System.IO;
using System.Linq;
using Fenvivia.Common.Logging;

internal sealed class PathHelper
{
    public PathHelper()
    {
    }

    /// <summary>
    /// Resolves a path, converting each component from the 8.3 path to a long path not requiring special characters.
    /// Please note, this is only useful as asynchronous fallback operation, since prefetching the correct long path will not be possible in most situations.
    /// </summary>
    public static string NormalizePath(string path)
    {
        var pathComponents = new System.Collections.Generic.List<string>(path.Split(System.IO.Path.DirectorySeparatorChar));
        // Only components of exactly eight characters with '~' at index 6 count as short names,
        // e.g. "PROGRA~1"; other paths are returned unchanged without touching the disk.
        var hasShortPathComponents = pathComponents.Any(x => x.Length == 8 && x[6] == '~');

        if (!hasShortPathComponents)
        {
            return path;
        }

        var curPath = path;

        try
        {
            var parentPath = System.IO.Path.GetDirectoryName(curPath);
            var childComponent = System.IO.Path.GetFileName(curPath);
            // Walks up until an existing ancestor is found and moves each missing name onto the
            // child part. Only the existing part can be expanded, since the missing tail has no
            // long form yet.
            while (true)
            {
                if (System.IO.Directory.Exists(parentPath))
                {
                    parentPath = Alphaleonis.Win32.Filesystem.Path.GetLongPath(parentPath);
                    curPath = System.IO.Path.Combine(Alphaleonis.Win32.Filesystem.Path.GetLongFrom83ShortPath(parentPath), childComponent);
                    break;
                }
                else
                {
                    childComponent = System.IO.Path.Combine(System.IO.Path.GetFileName(parentPath), childComponent);
                    parentPath = System.IO.Path.GetDirectoryName(parentPath);
                }
            }
        }
        catch(Exception e)
        {
            Log.VolumeWatcher.Warn(e);
        }

        // Removes any long-path prefix that the expansion calls may have added.
        curPath = global::Alphaleonis.Win32.Filesystem.Path.GetRegularPath(curPath);
        return curPath;
    }
}
