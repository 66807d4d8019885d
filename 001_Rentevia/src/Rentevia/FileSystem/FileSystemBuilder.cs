/*
 * Puts FileSystemFilter layers in front of one FileSystem and returns the head of the chain as an
 * IFileSystem. Build links the filters in list order and links the last one to the file system, so
 * a call enters at the first filter and ends at the file system. With no filters, the file system
 * itself is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.FileSystem.Filter;
using Rentevia.Properties;
using Fenvivia.Common.Logging;

namespace Rentevia.FileSystem
{
    public class FileSystemBuilder
    {
        private readonly FileSystem fileSystem;
        private readonly List<FileSystemFilter> filters = new List<FileSystemFilter>();

        public FileSystemBuilder(FileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// A null filter is ignored. List.Insert throws for an index below zero or past the count.
        /// </summary>
        public FileSystemBuilder ChainFilter(FileSystemFilter filter, int? index = null)
        {
            if (filter == null)
            {
                return this;
            }

            if (index.HasValue)
            {
                filters.Insert(index.Value, filter);
            }
            else
            {
                filters.Add(filter);
            }

            return this;
        }

        public bool HasFilter(FileSystemFilter filter)
        {
            return filters.Contains(filter);
        }

        /// <summary>
        /// index receives the filter's old position, or -1 if the filter was absent and nothing
        /// changed.
        /// </summary>
        public FileSystemBuilder RemoveFilter(FileSystemFilter filter, out int index)
        {
            index = filters.IndexOf(filter);
            filters.Remove(filter);
            return this;
        }

        public IFileSystem Build()
        {
            if (!filters.Any())
            {
                Log.FileSystem.Info(string.Format(Strings.FILE_SYSTEM_BUILDER_SUMMARY, Strings.NONE, Strings.EXISTING_FILE_SYSTEM, fileSystem));
                return fileSystem;
            }

            // For example, filters A and B give A → B → fileSystem, and A is returned.
            var rootFilter = filters.First();
            var previousFilter = rootFilter;
            foreach (var filter in filters.Skip(1))
            {
                previousFilter.Chain(filter);
                previousFilter = filter;
            }

            previousFilter.Chain(fileSystem);
            Log.FileSystem.Info(string.Format(Strings.FILE_SYSTEM_BUILDER_SUMMARY, Strings.NONE, Strings.EXISTING_FILE_SYSTEM, rootFilter));
            return rootFilter;
        }
    }
}
