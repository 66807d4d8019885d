/*
 * Watches each valid desktop location on disk and turns file and directory changes into cache
 * invalidations and directory-change notifications on the volume. FileSystemWatcher callbacks only
 * enqueue a timestamped event, and a single background worker thread dequeues the events in
 * arrival order. For each event it converts 8.3 short-name paths to long ones, invalidates the
 * volume cache and, when configuration allows, reports the change at the matching virtual path.
 * Callers can register changes the program makes itself with AddExpectedEvent; notifications for
 * those paths are suppressed for a timeout that doubles while the recent rate of create events is
 * high. A second background thread drops expired expected-event entries every ten seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Rentevia.Common.IO;
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Fenvivia.Common;
using Fenvivia.Common.Logging;

namespace Rentevia.FileSystem
{
    public class VolumeWatcher
    {
        private const bool Debug = false;

        /// <summary>
        /// Snapshot of one watcher callback. Timestamp is taken when the event is queued, not when
        /// it is processed, so the per-second create counts and the expected-event check in
        /// OnChanged measure from arrival.
        /// </summary>
        public struct QueueArgs
        {
            public FileSystemEventArgs EventArgs;
            /// <summary>
            /// True when the event came from the directory-name watcher, false when it came from
            /// the file watcher.
            /// </summary>
            public bool IsDirectory;
            public DateTime Timestamp;
            public FileSystemWatcher Watcher;

            public QueueArgs(DateTime timestamp, FileSystemWatcher watcher, FileSystemEventArgs eventArgs, bool isDirectory)
            {
                Timestamp = timestamp;
                Watcher = watcher;
                EventArgs = eventArgs;
                IsDirectory = isDirectory;
            }
        }

        private enum Type
        {
            Directory,
            File
        }

        private readonly object _listLock = new object();
        private readonly Volume _volume;
        /// <summary>
        /// Filled by the watcher callbacks and drained by DoWork. Every access goes through
        /// _queueLock.
        /// </summary>
        private readonly Queue<QueueArgs> _queue = new Queue<QueueArgs>();
        private readonly object _queueLock = new object();
        private readonly Thread _workerThread;
        /// <summary>
        /// AutoResetEvent, so one Set wakes the worker once and the event resets itself after
        /// WaitOne returns.
        /// </summary>
        private readonly EventWaitHandle _waitHandle = new AutoResetEvent(false);
        private readonly List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
        /// <summary>
        /// Maps a Unix second to the number of Created events dequeued in that second.
        /// CleanUpQueueOps keeps only the seconds inside the expected-event window.
        /// </summary>
        private Dictionary<int, int> _createQueueOps = new Dictionary<int, int>();
        /// <summary>
        /// Maps a lowercased path to the time AddExpectedEvent registered it. It is guarded by
        /// _listLock, and the garbage-collect thread replaces it wholesale.
        /// </summary>
        private Dictionary<string, DateTime> _list = new Dictionary<string, DateTime>();
        /// <summary>
        /// High-water mark of the windowed create count. It starts at 20 and only grows, raised by
        /// IsExpectedEvent.
        /// </summary>
        private int _maxCreateQueueOps = 20;

        public VolumeWatcher(Volume volume)
        {
            _volume = volume;

            Log.VolumeWatcher.Info("Starting VolumeWatcher background worker...");
            // The worker is started before any watcher exists, so the first events are consumed as
            // soon as they are queued. Background threads do not keep the process alive.
            _workerThread = new Thread(DoWork) { IsBackground = true };
            _workerThread.Start();

            Log.VolumeWatcher.Info("Starting VolumeWatcher Garbage Collection background worker...");
            var gc = new Thread(ExpectedEventListGarbageCollect) { IsBackground = true };
            gc.Start();

            // Each location gets two watchers, one for directory names and one for files, so every
            // event arrives already tagged as a directory or file event.
            foreach (var location in DesktopLocationManager.Instance.ValidDesktopLocations)
            {
                _watchers.Add(CreateWatcher(location.Path, Type.Directory));
                _watchers.Add(CreateWatcher(location.Path, Type.File));
            }

            DesktopLocationManager.Instance.LocationChanged += DesktopLocationManagerOnLocationChanged;
        }

        ~VolumeWatcher()
        {
            DesktopLocationManager.Instance.LocationChanged -= DesktopLocationManagerOnLocationChanged;
        }

        /// <summary>
        /// Both watchers of the affected root are disposed and removed for every verb. New ones are
        /// created only for Enabled or Added, and only when the path exists, so other verbs leave
        /// the location unwatched.
        /// </summary>
        private void DesktopLocationManagerOnLocationChanged(object sender, LocationChangedEventArgs args)
        {
            foreach (var watcher in _watchers.Where(w => w.Path == args.Location.Path))
            {
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
            }

            _watchers.RemoveAll(w => w.Path == args.Location.Path);

            if (args.Verb == LocationChangedVerb.Enabled || args.Verb == LocationChangedVerb.Added)
            {
                if (args.Location.PathExists)
                {
                    _watchers.Add(CreateWatcher(args.Location.Path, Type.Directory));
                    _watchers.Add(CreateWatcher(args.Location.Path, Type.File));
                }
            }
        }

        public bool EnableRaisingEvents
        {
            set
            {
                foreach (var watcher in _watchers)
                {
                    watcher.EnableRaisingEvents = value;
                }
            }
        }

        /// <summary>
        /// Events are raised for the whole subtree. Changed, Created and Deleted share one handler,
        /// chosen by type, and Renamed gets the matching rename handler. Raising is switched on
        /// before the watcher is returned, so events can be queued before the caller stores it in
        /// _watchers.
        /// </summary>
        private FileSystemWatcher CreateWatcher(string path, Type type)
        {
            Log.VolumeWatcher.Info("Enabling {0} VolumeWatcher for root folder {1}", type, path);

            var watcher = new FileSystemWatcher(path);
            // The file watcher also listens to Size, so writes to existing files raise Changed
            // events. The directory watcher only sees directory creation, deletion and renames.
            watcher.NotifyFilter = type == Type.Directory
                ? NotifyFilters.DirectoryName
                : NotifyFilters.Size | NotifyFilters.FileName;
            // A 64 KB buffer gives the watcher room for bursts of events before they are handed to
            // the callbacks.
            watcher.InternalBufferSize = 65536;
            Log.VolumeWatcher.Info("Enabling IncludeSubdirs...");
            watcher.IncludeSubdirectories = true;

            FileSystemEventHandler changedHandler = type == Type.Directory ? OnDirectoryChanged : (FileSystemEventHandler)OnFileChanged;

            watcher.Changed += changedHandler;
            watcher.Created += changedHandler;
            watcher.Deleted += changedHandler;

            watcher.Renamed += type == Type.Directory ? OnDirectoryRenamed : (RenamedEventHandler)OnFileRenamed;
            Log.VolumeWatcher.Info("Enabling RaisingEvents...");
            watcher.EnableRaisingEvents = true;

            Log.VolumeWatcher.Info("CacheWatcher enabled...");

            return watcher;
        }

        /// <summary>
        /// Matches by plain string prefix, so every watcher rooted at an ancestor of path is
        /// switched, both the directory and the file watcher. For example, path C:\Data\sub toggles
        /// both watchers rooted at C:\Data.
        /// </summary>
        public void SetRaisingEvents(string path, bool enabled)
        {
            foreach (var watcher in _watchers)
            {
                if (path.StartsWith(watcher.Path))
                {
                    watcher.EnableRaisingEvents = enabled;
                }
            }
        }

        private void Enqueue(FileSystemWatcher watcher, FileSystemEventArgs e, bool isDirectory)
        {
            lock (_queueLock) _queue.Enqueue(new QueueArgs(DateTime.Now, watcher, e, isDirectory));

            // The worker is always signalled: it may have found the queue empty and not yet be
            // blocked in WaitOne. A signal that finds it running only costs one more loop pass.
            _waitHandle.Set();
        }

        /// <summary>
        /// All four handlers cast the sender back to FileSystemWatcher so OnRenamed can later
        /// rebuild the old path from the watcher root.
        /// </summary>
        public void OnDirectoryChanged(object source, FileSystemEventArgs e)
        {
            Enqueue((FileSystemWatcher)source, e, true);
        }

        public void OnFileChanged(object source, FileSystemEventArgs e)
        {
            Enqueue((FileSystemWatcher)source, e, false);
        }

        public void OnDirectoryRenamed(object source, RenamedEventArgs e)
        {
            Enqueue((FileSystemWatcher)source, e, true);
        }

        public void OnFileRenamed(object source, RenamedEventArgs e)
        {
            Enqueue((FileSystemWatcher)source, e, false);
        }

        /// <summary>
        /// Runs forever on the worker thread. An exception thrown while handling one event is
        /// logged, and the loop goes on with the next event.
        /// </summary>
        public void DoWork()
        {
            while (true)
            {
                try
                {
                    // Only the dequeue happens under the lock. Processing runs outside it, so
                    // watcher callbacks are never blocked by cache or notification work.
                    QueueArgs? e;
                    lock (_queueLock)
                    {
                        if (_queue.Count > 0)
                        {
                            e = _queue.Dequeue();
                        }
                        else
                        {
                            e = null;
                        }
                    }

                    if (!e.HasValue)
                    {
                        // No queue item found, so lets sleep a while...
                        _waitHandle.WaitOne();
                        continue;
                    }

                    var eventArgs = e.Value.EventArgs;

                    if (eventArgs.ChangeType == WatcherChangeTypes.Renamed)
                    {
                        OnRenamed(e.Value.Timestamp, e.Value.Watcher, (RenamedEventArgs)eventArgs, e.Value.IsDirectory);
                    }
                    else
                    {
                        // Create events are counted per second of arrival to gauge load. A second
                        // seen before is incremented; a new second starts a rebuilt window with a
                        // count of 1 and drops seconds older than the window.
                        if (eventArgs.ChangeType == WatcherChangeTypes.Created)
                        {
                            var ops = 0;
                            var second = CommonUtils.DateTimeToUnixTimestamp(e.Value.Timestamp);
                            if (_createQueueOps.TryGetValue(second, out ops))
                            {
                                _createQueueOps[second] = ++ops;
                            }
                            else
                            {
                                CleanUpQueueOps(second, true);
                            }
                        }

                        OnChanged(e.Value.Timestamp, e.Value.Watcher, eventArgs, e.Value.IsDirectory);
                    }
                }
                catch(Exception ex)
                {
                    Log.VolumeWatcher.Warn(ex);
                }
            }
        }

        /// <summary>
        /// The cache is invalidated before the expected-event check. Changes the program made
        /// itself still refresh the cache, and only the notification is suppressed.
        /// </summary>
        private void OnChanged(DateTime timestamp, FileSystemWatcher watcher, FileSystemEventArgs e, bool isDirectory)
        {
            Log.VolumeWatcher.Info("VolumeWatcher: " + e.FullPath.ToDebugPath() + " " + e.ChangeType);

            // Watchers can report 8.3 short names, and the cache and the expected-event list are
            // keyed by long paths.
            var fullPath = ConvertToLongPath(e.FullPath);

            // reset the impacted folder from cache (so next accesses will win with fresh data)
            _volume.SecCbfs.InvalidateCache(fullPath);

            if (fullPath.GetFileName() == "FolderKey.bch")
            {
                // If this was a folderkey, we remove the whole directory ... just in case.
                _volume.SecCbfs.InvalidateCache(fullPath.GetDirectoryName());
            }

            // do not throw any event if we know this folder was changed already by us
            if (IsExpectedEvent(fullPath, timestamp)) return;

            // A folder-key file change is reported as Changed on its parent directory, whatever
            // its own change type was. Failures in mapping to a virtual path or in notifying are
            // swallowed, so this event sends no notification.
            if (Configuration.Instance.WatcherNotifyDirectoryChange)
            {
                try
                {
                    var type = e.ChangeType;
                    if (fullPath.GetFileName() == "FolderKey.bch")
                    {
                        // If this was a folderkey, we notify about the whole directory ... just in case.
                        fullPath = fullPath.GetDirectoryName();
                        type = WatcherChangeTypes.Changed;
                    }

                    var virtualPath = _volume.GetVirtualPath(fullPath);
                    Log.VolumeWatcher.Info("NotifyDirectoryChange: {0} | {1} | {2}", fullPath.ToDebugPath(), virtualPath.ToDebugPath(), type);
                    _volume.SecCbfs.NotifyDirectoryChange(virtualPath, type, false);
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// A rename is reported as a Deleted notification for the old path and a Created
        /// notification for the new one. Each side is checked against the expected list on its own,
        /// so one can be suppressed while the other is sent.
        /// </summary>
        public void OnRenamed(DateTime timestamp, FileSystemWatcher watcher, RenamedEventArgs e, bool isDirectory)
        {
            try
            {
                Log.VolumeWatcher.Info("VolumeWatcher: " + e.OldFullPath.ToDebugPath() + " -> " + e.FullPath.ToDebugPath());

                var fullPath = ConvertToLongPath(e.FullPath);

                // reset both folders from cache (so next accesses will win with fresh data)
                var oldFullPath = Alphaleonis.Win32.Filesystem.Path.GetCorrectPath(IOUtils.Combine(watcher.Path, e.OldName));
                oldFullPath = ConvertToLongPath(oldFullPath);
                _volume.SecCbfs.InvalidateCache(oldFullPath);
                _volume.SecCbfs.InvalidateCache(fullPath);

                if (Configuration.Instance.WatcherNotifyDirectoryChange)
                {
                    // Notify about old stuff
                    try
                    {
                        // The expected check here uses the current time, not the queue timestamp,
                        // so time spent waiting in the queue counts against the window. Throwing
                        // jumps to the empty catch, which skips the Deleted notification.
                        if (IsExpectedEvent(oldFullPath, DateTime.Now)) throw new Exception();

                        var virtualPath = _volume.GetVirtualPath(oldFullPath);
                        Log.VolumeWatcher.Info("NotifyDirectoryChange: {0} | {1} | {2}", oldFullPath.ToDebugPath(), virtualPath.ToDebugPath(), WatcherChangeTypes.Deleted);
                        _volume.SecCbfs.NotifyDirectoryChange(virtualPath, WatcherChangeTypes.Deleted, false);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    // Notify about renamed stuff
                    try
                    {
                        if (IsExpectedEvent(fullPath, DateTime.Now)) throw new Exception();

                        var virtualPath = _volume.GetVirtualPath(fullPath);
                        Log.VolumeWatcher.Info("NotifyDirectoryChange: {0} | {1} | {2}", fullPath.ToDebugPath(), virtualPath.ToDebugPath(), WatcherChangeTypes.Created);
                        _volume.SecCbfs.NotifyDirectoryChange(virtualPath, WatcherChangeTypes.Created, false);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }
            catch (Exception ex)
            {
                Log.VolumeWatcher.Warn(ex);
            }
        }

        /// <summary>
        /// Registers both the path and its parent directory with the same time. This also
        /// suppresses the directory-level event that a change inside the folder raises. Keys are
        /// lowercased, and IsExpectedEvent lowercases too, so matching ignores case.
        /// </summary>
        public void AddExpectedEvent(string path)
        {
            lock (_listLock)
            {
                var dt = DateTime.Now;
                _list[FileSystemUtils.GetDirectoryName(path).ToLower()] = dt;
                _list[path.ToLower()] = dt;
            }
        }

        /// <summary>
        /// Expected entries older than the window are removed on lookup and return false. The
        /// window is ExpectedEventTimeout milliseconds, doubled when the windowed create count
        /// exceeds half of _maxCreateQueueOps. For example, with a maximum of 20 and a count of 11,
        /// the check is 11 &gt; 10, so a 5000 ms timeout becomes 10000 ms.
        /// </summary>
        private bool IsExpectedEvent(string path, DateTime now)
        {
            var lowerPath = path.ToLower();
            DateTime dt;
            lock (_listLock)
            {
                // Runs with force false: the create window is only rebuilt when the current second
                // is not tracked yet, and in that case the current second is seeded with 1.
                CleanUpQueueOps(CommonUtils.DateTimeToUnixTimestamp(DateTime.Now), false);
                var queueSum = _createQueueOps.Values.Sum();
                // The maximum is raised before the factor is computed. A count that sets a new
                // maximum is therefore always above half of it, and the window doubles.
                if (queueSum > _maxCreateQueueOps)
                {
                    _maxCreateQueueOps = queueSum;
                }

                if (_list.TryGetValue(lowerPath, out dt))
                {
                    var factor = queueSum > _maxCreateQueueOps * 0.5 ? 2 : 1;
                    var dt2 = dt.AddMilliseconds(Configuration.Instance.ExpectedEventTimeout * factor);
                    if (dt2 >= now)
                    {
                        return true;
                    }
                    Log.VolumeWatcher.Info("IsExpectedEvent: {0} | {1} | {2} | false", path.ToDebugPath(), now.ToString("HH:mm:ss.ffff"), dt.ToString("HH:mm:ss.ffff"));
                    _list.Remove(lowerPath);
                    return false;
                }

            }
            Log.VolumeWatcher.Info("IsExpectedEvent: {0} | {1} | {2} | false", path.ToDebugPath(), now.ToString("HH:mm:ss.ffff"), dt.ToString("HH:mm:ss.ffff"));
            return false;
        }

        /// <summary>
        /// Every ten seconds the list is rebuilt from entries registered within
        /// ExpectedEventTimeout of now. Swapping in a new dictionary under _listLock keeps
        /// IsExpectedEvent from seeing a half-pruned list.
        /// </summary>
        private void ExpectedEventListGarbageCollect()
        {
            try
            {
                while (true)
                {
                    lock (_listLock)
                    {
                        try
                        {
                            var newList = new Dictionary<string, DateTime>();

                            var removeDate = DateTime.Now.Subtract(new TimeSpan(0, 0, 0, 0, Configuration.Instance.ExpectedEventTimeout));

                            foreach (var row in _list)
                            {
                                if (row.Value >= removeDate)
                                {
                                    newList[row.Key] = row.Value;
                                }
                            }

                            _list = newList;
                        }
                        catch (Exception ex)
                        {
                            Log.VolumeWatcher.Warn(ex);
                        }
                    }

                    Thread.Sleep(10000); // check list every 10 seconds
                }
            }
            catch (ThreadAbortException)
            {
                // do nothing
            }
            catch (Exception ex)
            {
                Log.VolumeWatcher.Warn(ex);
            }
        }

        /// <summary>
        /// Paths without any 8.3-style segment, up to six characters, a tilde, a digit and an
        /// optional extension of up to three characters, are returned unchanged. If expansion
        /// throws, the error is logged and the original path continues to the final normalisation.
        /// </summary>
        private string ConvertToLongPath(string path)
        {
            List<string> list = new List<string>(path.Split(Path.DirectorySeparatorChar));

            // Does this path contain any short name pathes?
            if (!list.Any(it => Regex.IsMatch(it, "^[A-Za-z0-9_]{1,6}~[0-9](\\.[A-Za-z0-9_]{0,3})?$", RegexOptions.IgnoreCase)))
            {
                // No, no short name pathes contained! woooot!
                return path;
            }

            var result = path;
            try
            {
                var parentPath = FileSystemUtils.GetDirectoryName(result);
                var childName = FileSystemUtils.GetFileName(result);

                // walk up until an existing parent folder is found
                while (true)
                {
                    if (FileCache.Current.DirectoryExists(parentPath))
                    {
                        parentPath = Alphaleonis.Win32.Filesystem.Path.GetLongPath(parentPath);
                        result = IOUtils.Combine(Alphaleonis.Win32.Filesystem.Path.GetLongFrom83ShortPath(parentPath), childName);
                        break;
                    }

                    childName = IOUtils.Combine(parentPath.GetFileName(), childName);
                    parentPath = parentPath.GetDirectoryName();
                }
            }
            catch (Exception ex)
            {
                Log.VolumeWatcher.Warn(ex);
            }

            // normalize case and trailing slashes
            result = Alphaleonis.Win32.Filesystem.Path.GetRegularPath(result);

            return result;
        }

        private bool IsFolderHeader(string path)
        {
            return FileSystemUtils.GetFileName(path) == "FolderKey.bch";
        }

        /// <summary>
        /// Builds a new map with the given second set to 1, then copies counts for the preceding
        /// ExpectedEventTimeout/1000 - 1 seconds. With a 5000 ms timeout it keeps seconds second-1
        /// to second-4, a five-second window. With force true, the count for the current second
        /// restarts at 1 even if it was tracked.
        /// </summary>
        private void CleanUpQueueOps(int second, bool force)
        {
            if (force || !_createQueueOps.ContainsKey(second))
            {
                var ops = new Dictionary<int, int>();
                ops[second] = 1;

                for (var a = 1; a < Configuration.Instance.ExpectedEventTimeout / 1000; a++)
                {
                    var s = 0;
                    if (_createQueueOps.TryGetValue(second - a, out s))
                    {
                        ops[second - a] = s;
                    }
                }

                _createQueueOps = ops;
            }
        }
    }
}
