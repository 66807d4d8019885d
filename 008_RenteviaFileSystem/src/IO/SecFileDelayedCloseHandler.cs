/*
 * Keeps released SecFile handles open for a short grace period and then closes them, so that
 * GetAndRemove can hand one back in the meantime. DelayClose queues a file with a time stamp. A
 * background thread, started by the singleton's constructor, waits on a manual-reset event, closes
 * entries whose grace period has passed, and sleeps a second between sweeps. PerformClose closes
 * queued files early when their rights and sharing clash with a requested open. All access to the
 * shared list happens under a lock on the list itself.
 */
namespace Rentevia.FileSystem.IO
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Alphaleonis.Win32.Filesystem;
    using Rentevia.Common.Tracing;
    using Rentevia.Common.IO;
    using System.Threading;

    #endregion

    public class SecFileDelayedCloseHandler
    {
        #region Properties

        private static SecFileDelayedCloseHandler current;
        /// <summary>
        /// Created on first access, and the constructor also starts the cleanup thread.
        /// </summary>
        public static SecFileDelayedCloseHandler Current
        {
            get
            {
                return current ?? (current = new SecFileDelayedCloseHandler());
            }
        }

        /// <summary>
        /// Pairs each queued file with the time its grace period starts. The list also serves as
        /// the lock object for every member.
        /// </summary>
        private readonly List<KeyValuePair<SecFile, DateTime>> secFiles = new List<KeyValuePair<SecFile, DateTime>>();


        /// <summary>
        /// Signalled while the list may hold entries. Cleanup resets it and blocks only after it
        /// has seen the list empty.
        /// </summary>
        private readonly EventWaitHandle waitStartWorkerThread = new EventWaitHandle(false, EventResetMode.ManualReset);


        private Thread cleanupThread;

        #endregion

        private SecFileDelayedCloseHandler()
        {
            this.cleanupThread = new Thread(this.Cleanup) { IsBackground = true };

            // let it clean up ;)
            this.cleanupThread.Start();
        }

        /// <summary>
        /// Aborts the cleanup thread and closes every file still queued before clearing the list.
        /// </summary>
        ~SecFileDelayedCloseHandler()
        {
            if (this.cleanupThread != null)
            {
                this.cleanupThread.Abort();
                this.cleanupThread = null;
            }

            lock (this.secFiles)
            {
                foreach (var secFile in this.secFiles)
                {
                    secFile.Key.CloseFile(false);
                }

                this.secFiles.Clear();
            }
        }

        #region Methods

        public void DelayClose(SecFile secFile)
        {
            // A stream that can neither read nor write is only traced and returned from, so it is
            // never queued and never closed here.
            if (!secFile.Stream.CanRead && !secFile.Stream.CanWrite)
            {
                Rentevia.Common.Tracing.TraceSourceExtensions.TraceError(Common.Tracing.TraceConfig.Default, "OVERFLOW! " ,0);
                Rentevia.Common.Tracing.TraceSourceExtensions.TraceError(Common.Tracing.TraceConfig.Default, "Path: " + secFile.Path, 0);
                Rentevia.Common.Tracing.TraceSourceExtensions.TraceError(Common.Tracing.TraceConfig.Default, "Rights:     " + secFile.Rights, 0);
                Rentevia.Common.Tracing.TraceSourceExtensions.TraceError(Common.Tracing.TraceConfig.Default, "Share:      " + secFile.Share, 0);
                return;
            }

            var closeTime = DateTime.Now;

            // Delete rights push the stamp one second later. With the sweep's own extra second,
            // such a file closes only after more than two seconds instead of more than one.
            if (IOUtils.ContainsRights(secFile.Rights, FileSystemRights.Delete))
            {
                // wait 1 second more
                closeTime = closeTime.AddMilliseconds(1 * 1000);
            }

            lock (this.secFiles)
            {
                // Expired entries are also closed on every call here, not only by the worker
                // thread.
                this.PerformClosingToZeroFilesInList();

                this.secFiles.Add(new KeyValuePair<SecFile, DateTime>(secFile, closeTime));

                // unblock the worker thread
                if (!this.waitStartWorkerThread.WaitOne(0))
                {
                    // Sets the event only when it is not already signalled; WaitOne(0) just tests
                    // its state without blocking.
                    this.waitStartWorkerThread.Set();
                }
            }
        }

        /// <summary>
        /// A null path matches every entry; otherwise the path is a case-insensitive prefix, so a
        /// directory path catches files beneath it. Only entries whose rights and share conflict
        /// with the requested open are closed.
        /// </summary>
        public void PerformClose(string path = null, FileSystemRights rights = FileSystemRights.Read | FileSystemRights.Synchronize, FileShare share = FileShare.None)
        {
            List<KeyValuePair<SecFile, DateTime>> secFilesCopy;

            lock (this.secFiles)
            {
                secFilesCopy = new List<KeyValuePair<SecFile, DateTime>>();

                foreach (var secFile in this.secFiles)
                {
                    if (path == null || secFile.Key.Path.ToLower().StartsWith(path.ToLower()))
                    {
                        if (IOUtils.IsHandleConflict(secFile.Key.Rights, rights, secFile.Key.Share, share))
                        {
                            secFilesCopy.Add(secFile);
                        }
                    }
                }

                // Closing and removing happen in a second loop because the list cannot change
                // while it is being enumerated.
                foreach (var secFile in secFilesCopy)
                {
                    secFile.Key.CloseFile(false);

                    this.secFiles.Remove(secFile);
                }
            }
        }

        /// <summary>
        /// Returns the first queued file whose path matches case-insensitively and which holds at
        /// least minimumRights, removing it without closing it. When nothing matches,
        /// FirstOrDefault yields the default pair, whose key is null.
        /// </summary>
        public SecFile GetAndRemove(string path, FileSystemRights minimumRights)
        {
            KeyValuePair<SecFile, DateTime> item;

            lock (this.secFiles)
            {
                item = this.secFiles.FirstOrDefault(e => e.Key.Path.ToLower() == path.ToLower() && IOUtils.ContainsRights(e.Key.Rights, minimumRights));

                if (!item.Equals(new KeyValuePair<SecFile, DateTime>()))
                {
                    this.secFiles.Remove(item);
                }
            }

            return item.Key;
        }

        /// <summary>
        /// Works like the other overload, but rights and share must match exactly.
        /// </summary>
        public SecFile GetAndRemove(string path, FileSystemRights rights, FileShare share)
        {
            KeyValuePair<SecFile, DateTime> item;

            lock (this.secFiles)
            {
                item = this.secFiles.FirstOrDefault(e => e.Key.Path.ToLower() == path.ToLower() && e.Key.Rights == rights && e.Key.Share == share);

                if (!item.Equals(new KeyValuePair<SecFile, DateTime>()))
                {
                    this.secFiles.Remove(item);
                }
            }

            return item.Key;
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while the worker
        /// changes the list.
        /// </summary>
        public List<SecFile> ToList()
        {
            lock (this.secFiles)
            {
                return this.secFiles.Select(e => e.Key).ToList();
            }
        }

        #endregion

        #region Thread Methods

        private void Cleanup()
        {
            try
            {
                while (true)
                {
                    bool isEmpty;
                    lock (this.secFiles)
                    {
                        // The check and the reset are done under the lock DelayClose adds under,
                        // so the worker blocks only until the next DelayClose sets it again.
                        isEmpty = this.secFiles.Count == 0;
                        if (isEmpty)
                        {
                            this.waitStartWorkerThread.Reset();
                        }
                    }
                    if (isEmpty)
                    {
                        this.waitStartWorkerThread.WaitOne();
                    }

                    lock (this.secFiles)
                    {
                        this.PerformClosingToZeroFilesInList();
                    }

                    // Sweeps run at most once per second, so a file may close up to about a second
                    // after its grace period ends.
                    Thread.Sleep(1 * 1000);
                }
            }
            catch (ThreadAbortException)
            {
                // all fine, just leave this thread
            }
            catch (Exception ex)
            {
                // Any other exception is traced and ends the thread. After that, expired files are
                // closed only when DelayClose runs.
                Rentevia.Common.Tracing.TraceSourceExtensions.TraceException(Common.Tracing.TraceConfig.Default, ex, 0);
            }
        }

        /// <summary>
        /// Callers must hold the lock on secFiles. An entry closes once its stamp plus one second
        /// lies in the past: stamped at t, it closes on the first sweep after t + 1 s. Closed pairs
        /// are collected first and removed after the loop, because the list cannot change during
        /// enumeration.
        /// </summary>
        private void PerformClosingToZeroFilesInList()
        {
            var toDelete = new List<KeyValuePair<SecFile, DateTime>>();

            foreach (var secFile in this.secFiles)
            {
                var delayCloseTime = secFile.Value;
                var now = DateTime.Now;
                var closeTime = delayCloseTime.AddMilliseconds(1 * 1000);
                // is now passed?
                if (closeTime < now)
                {
                    secFile.Key.CloseFile(false);

                    toDelete.Add(secFile);
                }
            }

            // delete all secFiles we closed before
            this.secFiles.RemoveAll(toDelete.Contains);
        }

        #endregion
    }
}
