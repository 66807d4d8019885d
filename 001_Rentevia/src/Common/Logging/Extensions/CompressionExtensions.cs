/*
 * Adds a file or a whole folder tree from disk to a zip archive, keeping the top-level name clear
 * of entries already there. Add picks the entry name and hands it to AddEntry, which either writes
 * one file entry or passes a directory to AddDirectoryContents. AddDirectoryContents calls
 * AddEntry again for each child, so the tree is walked recursively and each level's path becomes
 * its children's prefix.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Common.Logging.Extensions
{
    public static class CompressionExtensions
    {
        /// <summary>
        /// Adds an element to the archive under a modifed filename, if there's a duplicate filename. 
        /// </summary>
        public static void Add(this ZipArchive archive, string filepath)
        {
            var fileName = Path.GetFileName(filepath);
            var fileNameAltered = false;
            var counter = 2;

            // An entry collides if it has the same name or lies under that name as a folder, with
            // either separator, so a name already used by a folder is also renamed.
            while (archive.Entries.Any(x => x.FullName == fileName
                || x.FullName.StartsWith(fileName + "/", System.StringComparison.Ordinal)
                || x.FullName.StartsWith(fileName + "\\", System.StringComparison.Ordinal)))
            {
                // The previous name is reused, so a.txt becomes "a (2).txt", then "a (2) (3).txt"
                // if that also collides.
                fileName = Path.GetFileNameWithoutExtension(fileName) + $" ({counter})" + Path.GetExtension(fileName);
                fileNameAltered = true;
                counter++;
            }

            // An altered name becomes a folder holding the item under its own name, e.g. a.txt is
            // stored inside "a (2).txt"; an empty destination leaves just the name.
            archive.AddEntry(filepath, fileNameAltered ? fileName : string.Empty);
        }

        static void AddEntry(this ZipArchive a, string sourcePath, string destinationPath)
        {
            var localName = Path.GetFileName(sourcePath);

            if ((File.GetAttributes(sourcePath).HasFlag(FileAttributes.Directory)))
            {
                a.AddDirectoryContents(sourcePath, Path.Combine(destinationPath, localName));
            }
            else
            {
                a.CreateEntryFromFile(sourcePath, Path.Combine(destinationPath, localName), CompressionLevel.Optimal);
            }
        }

        static void AddDirectoryContents(this ZipArchive a, string sourceDirPath, string destinationDirPath)
        {
            // Files are added before subfolders; an empty folder adds no entry.
            foreach (var subDirPath in Directory.GetFiles(sourceDirPath).Concat(Directory.GetDirectories(sourceDirPath)).ToArray())
            {
                a.AddEntry(subDirPath, destinationDirPath);
            }
        }
    }
}
