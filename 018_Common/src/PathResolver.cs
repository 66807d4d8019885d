using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.Logging;

internal sealed class PathResolver
{
    /// <summary>
    /// Returns a path without 8.3-style-paths
    /// </summary>
    public static string NormalizePath(string path)
    {
        // Only a path with a "~" in some segment can hold a 8.3 short name, so any other path is
        // returned unchanged without touching the disk.
        if (new List<string>(path.Split(System.IO.Path.DirectorySeparatorChar)).Any(l => l.Contains("~")) == false)
        {
            return path;
        }

        var translatedPath = path;

        try
        {
            var parent = System.IO.Path.GetDirectoryName(translatedPath);
            var file = System.IO.Path.GetFileName(translatedPath);

            // Walks up until an existing ancestor is found, moving each missing segment onto the
            // relative tail. A path whose ancestors never exist ends with a null parent, and the
            // exception that follows is logged.
            while (true)
            {
                if (System.IO.Directory.Exists(parent))
                {
                    parent = Alphaleonis.Win32.Filesystem.Path.GetLongPath(parent);
                    // Only the existing ancestor is expanded; the tail segments that do not exist
                    // yet are appended as they are.
                    translatedPath = System.IO.Path.Combine(Alphaleonis.Win32.Filesystem.Path.GetLongFrom83ShortPath(parent), file);
                    break;
                }

                file = System.IO.Path.Combine(System.IO.Path.GetFileName(parent), file);
                parent = System.IO.Path.GetDirectoryName(parent);
            }
        }
        catch (Exception e)
        {
            Log.VolumeWatcher.Warn(e);
        }

        // Runs on the failure path too, so a path that could not be expanded still leaves in
        // regular form.
        translatedPath = Alphaleonis.Win32.Filesystem.Path.GetRegularPath(translatedPath);
        return translatedPath;
    }
}
