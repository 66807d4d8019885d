using Fenvivia.Common.Collections;

namespace Fenvivia.Common.IO
{
    public class DirectoryWatcherFactoryImpl : AbstractDirectoryWatcherFactory
    {
        /// <summary>
        /// Holds one watcher per normalised path for the life of the factory. Entries are never
        /// removed.
        /// </summary>
        private readonly IConcurrentDictionary<string, AbstractDirectoryWatcher> _directoryWatchers = CollectionFactory.CreateConcurrentDictionary<string, AbstractDirectoryWatcher>();

        public DirectoryWatcherFactoryImpl()
        {
        }

        public override AbstractDirectoryWatcher GetOrCreateDirectoryWatcher(string path)
        {
            // Normalising the path makes different spellings of one directory share one key and
            // one watcher.
            string key = Path.GetUniformPath(path);

            if (_directoryWatchers.TryGetValue(key, out var result))
            {
                return result;
            }

            // The watcher is built from the caller's path as given, while the normalised form is
            // used only as the key.
            result = new DirectoryWatcherImpl(path);
            _directoryWatchers.AddOrUpdate(key, result);

            return result;
        }
    }
}
