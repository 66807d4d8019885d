/*
 * Holds file handles open for a short grace period after callers release them, then closes them
 * from a background task. DelayClose queues a SecFile with a timestamp and signals `_dataReady`.
 * The long-running Run loop, started by the first access to Current, wakes on that signal, closes
 * entries more than one second past their timestamp, and pauses a second between passes.
 * PerformClose force-closes queued handles that would conflict with a new open. The GetAndRemove
 * overloads take a matching handle out of the queue so it can be reused. Every access to the queue
 * locks `_data`.
 */
using Fenvivia.Common;
using Fenvivia.Common.IO;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;

namespace Rentevia.Desktop.IO
{
    public class SecFileDelayedCloseHandler
    {
        /// <summary>
        /// Single instance, created lazily by Current.
        /// </summary>
        private static SecFileDelayedCloseHandler _inst;
        private Task _work;
        /// <summary>
        /// Shared with Run, which polls it between passes; the finalizer cancels it.
        /// </summary>
        private static CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Queue of pending closes in insertion order, each paired with the UTC time its one-second
        /// expiry counts from. FirstOrDefault and foreach therefore find the earliest queued match
        /// first.
        /// </summary>
        private readonly List<KeyValuePair<SecFile, DateTime>> _data = new List<KeyValuePair<SecFile, DateTime>>();
        /// <summary>
        /// Signalled while the queue may hold entries. Run resets it only under the lock when the
        /// queue is empty, and DelayClose sets it under the same lock after adding.
        /// </summary>
        private readonly ManualResetEvent _dataReady = new ManualResetEvent(false);
        private bool _enabled;

        private SecFileDelayedCloseHandler()
        {
            // init
            _cancellationTokenSource = new CancellationTokenSource();
            // LongRunning gives the loop its own thread, because it blocks on the event and sleeps
            // between passes.
            _work = Task.Factory.StartNew(Run, TaskCreationOptions.LongRunning);
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        public static SecFileDelayedCloseHandler Current
        {
            get
            {
                // The first access constructs the instance, which also starts the background loop.
                return _inst ?? (_inst = new SecFileDelayedCloseHandler());
            }
        }

        /// <summary>
        /// Stops the loop by cancelling its token, then closes every handle still queued and
        /// empties the queue, so finalization leaves no queued handle open.
        /// </summary>
        ~SecFileDelayedCloseHandler()
        {
            // cancel work
            if (_work != null)
            {
                _cancellationTokenSource.Cancel();
                _work = null;
            }

            // close all open files
            lock (_data)
            {
                foreach (KeyValuePair<SecFile, DateTime> delayedSecFile in _data)
                {
                    delayedSecFile.Key.CloseFile(false);
                }
                _data.Clear();
            }
        }

        public void DelayClose(SecFile secFile)
        {
            // A stream that can neither read nor write cannot be held usefully. It is logged with
            // its path, rights and share, and is not queued.
            if (!secFile.Stream.CanRead && !secFile.Stream.CanWrite)
            {
                var sb = new System.Text.StringBuilder("File is cannot be closed:\r\n");

                sb.AppendLine("\tPath: " + secFile.FullPath);
                sb.AppendLine(string.Format("\tRights: {0}", secFile.Rights));
                sb.AppendLine(string.Format("\tShare: {0}", secFile.Share));

                Fenvivia.Common.Logging.Log.FileSystem.Error(sb.ToString());

                return;
            }

            DateTime addTime = DateTime.UtcNow;

            // Handles with Delete rights get a timestamp one second in the future. With the
            // one-second expiry in PerformTimeoutClose, they stay queued about two seconds instead
            // of one.
            if (secFile.Rights.HasFlag(FileSystemRights.Delete))
            {
                addTime = addTime.AddMilliseconds(1000);
            }

            // Expired entries are flushed before the new one is added, so the queue also shrinks
            // between background passes.
            lock (_data)
            {
                // remove timeout
                PerformTimeoutClose();

                _data.Add(new KeyValuePair<SecFile, DateTime>(secFile, addTime));

                // WaitOne(0) tests the event state without blocking, so Set is only called when
                // the event is not already signalled.
                if (!_dataReady.WaitOne(0))
                {
                    _dataReady.Set();
                }
            }
        }

        /// <summary>
        /// With a null path every queued handle is checked; otherwise only handles at that path or
        /// below it are checked. Matching handles that IOUtils.IsHandleConflict reports as clashing
        /// with the requested rights and share are closed and dropped.
        /// </summary>
        public void PerformClose(string path = null, FileSystemRights rights = FileSystemRights.Read, FileShare share = FileShare.None)
        {
            lock (_data)
            {
                var toRemove = new List<KeyValuePair<SecFile, DateTime>>();

                foreach (var closer in _data)
                {
                    if (path == null || Path.IsParentOrEqual(path, closer.Key.FullPath))
                    {
                        if (IOUtils.IsHandleConflict(closer.Key.Rights, rights, closer.Key.Share, share))
                        {
                            toRemove.Add(closer);
                        }
                    }
                }

                // Removal happens after the scan, because changing a List during foreach throws.
                foreach (var closer in toRemove)
                {
                    closer.Key.CloseFile(false);
                    _data.Remove(closer);
                }
            }
        }

        /// <summary>
        /// Reclaims the earliest queued handle whose path matches case-insensitively and whose
        /// rights include every flag in minimumRights. Removing it stops the background loop from
        /// closing it. If nothing matches, the default pair's null Key is returned.
        /// </summary>
        public SecFile GetAndRemove(string path, FileSystemRights minimumRights)
        {
            lock (_data)
            {
                var element = _data.FirstOrDefault(c => c.Key.FullPath.CaseInsensitiveEquals(path) &&  c.Key.Rights.HasFlag(minimumRights));

                // The default pair, with a null key and DateTime.MinValue, marks "no match", so
                // nothing is removed.
                if (!element.Equals(default(KeyValuePair<SecFile, DateTime>)))
                {
                    _data.Remove(element);
                }

                return element.Key;
            }
        }

        /// <summary>
        /// Stricter reuse test. For each entry, it computes the rights and share a fresh open would
        /// get in that entry's mode and encryption state, and requires an exact match of both along
        /// with the path.
        /// </summary>
        public SecFile GetAndRemove(string path, FileSystemRights rights, FileShare share)
        {
            lock (_data)
            {
                var element = default(KeyValuePair<SecFile, DateTime>);

                foreach (var closer in _data)
                {
                    var actualRights = SecFile.CalculateFileSystemRights(closer.Key.Mode, rights, closer.Key.IsEncrypted);
                    var actualShare = SecFile.CalculateFileShare(share, closer.Key.IsEncrypted);

                    if (closer.Key.FullPath.CaseInsensitiveEquals(path) &&
                        closer.Key.Rights == actualRights &&
                        closer.Key.Share == actualShare)
                    {
                        element = closer;
                        break;
                    }
                }

                if (!element.Equals(default(KeyValuePair<SecFile, DateTime>)))
                {
                    _data.Remove(element);
                }

                return element.Key;
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it without holding
        /// `_data`.
        /// </summary>
        public List<SecFile> ToList()
        {
            lock (_data)
            {
                return _data.Select(c => c.Key).ToList();
            }
        }

        /// <summary>
        /// Checking for emptiness and resetting the event happen in one locked block. A DelayClose
        /// that adds after that block sets the event again, so its wakeup is not lost. Any
        /// exception ends the loop and is logged as a warning.
        /// </summary>
        private void Run()
        {
            try
            {
                // wait
                while (!_cancellationTokenSource.IsCancellationRequested)
                {
                    // wait for data
                    bool isEmpty;
                    lock (_data)
                    {
                        isEmpty = _data.Count == 0;
                        if (isEmpty)
                        {
                            _dataReady.Reset();
                        }
                    }
                    if (isEmpty)
                    {
                        // Blocks with no timeout until DelayClose signals new data.
                        _dataReady.WaitOne();
                    }

                    lock (_data)
                    {
                        // close
                        PerformTimeoutClose();
                    }

                    // sleep 1 second
                    Task.Delay(1000).Wait();
                }
            }
            catch (Exception ex)
            {
                Fenvivia.Common.Logging.Log.FileSystem.Warn(ex);
            }
        }

        /// <summary>
        /// Callers must already hold the lock on `_data`. Example: an entry stamped at t=0 ms is
        /// closed by the first pass after t=1000 ms; a Delete-rights entry stamped t=1000 closes
        /// after t=2000.
        /// </summary>
        private void PerformTimeoutClose()
        {
            var toRemove = new List<KeyValuePair<SecFile, DateTime>>();

            foreach (KeyValuePair<SecFile, DateTime> keyValuePair in _data)
            {
                DateTime oldDate = keyValuePair.Value;
                DateTime newDate = DateTime.UtcNow;

                if (oldDate.AddMilliseconds(1000) < newDate)
                {
                    keyValuePair.Key.CloseFile(false);
                    toRemove.Add(keyValuePair);
                }
            }
            // RemoveAll uses toRemove.Contains, which matches pairs by value equality of key and
            // timestamp.
            _data.RemoveAll(toRemove.Contains);
        }
    }
}
