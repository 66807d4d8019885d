/*
 * Groups a path string with a list of HandleContext entries that starts empty.
 */
using System.Collections.Generic;

namespace Rentevia.FileSystem
{
    public class FileStreamContext
    {
        public string Path;
        public List<HandleContext> Handles = new List<HandleContext>();

        public FileStreamContext(string path)
        {
            Path = path;
        }
    }
}
