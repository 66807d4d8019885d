/*
 * Value type holding the outcome of waiting for a file system change: change type, name, previous
 * name and whether the wait timed out, with TimedOutResult as a shared ready-made timed-out value.
 */
using System.IO;

namespace Fenvivia.Common.IO
{
    public struct WaitForChangedResult
    {
        /// <summary>
        /// No change type and no name, with TimedOut set.
        /// </summary>
        internal static readonly WaitForChangedResult TimedOutResult = new WaitForChangedResult((WatcherChangeTypes) 0, null, true);
        private WatcherChangeTypes _ChangeType;

        private string _Name;

        private string _OldName;

        private bool _TimedOut;

        internal WaitForChangedResult(WatcherChangeTypes changeType, string name, bool timedOut) : this(changeType, name, null, timedOut)
        {
        }

        /// <summary>
        /// Chaining to this() zeroes every field first, which lets the struct body assign through
        /// its property setters.
        /// </summary>
        internal WaitForChangedResult(WatcherChangeTypes changeType, string name, string oldName, bool timedOut) : this()
        {
            ChangeType = changeType;
            Name = name;
            OldName = oldName;
            TimedOut = timedOut;
        }

        public WatcherChangeTypes ChangeType
        {
            // Readonly getters promise not to change the struct, so reading them from a readonly
            // instance needs no defensive copy.
            readonly get => _ChangeType;
            set => _ChangeType = value;
        }

        public string Name
        {
            readonly get => _Name;
            set => _Name = value;
        }

        public string OldName
        {
            readonly get => _OldName;
            set => _OldName = value;
        }

        public bool TimedOut
        {
            readonly get => _TimedOut;
            set => _TimedOut = value;
        }
    }
}
