using System;

namespace Rentevia.Desktop.Exceptions
{
    /// <summary>
    /// An open of a shortcut file on the drive that can't be served yet; the drive answers the
    /// request with CBFSErrorCode, so the application retries.
    /// </summary>
    public abstract class ShortcutException : Exception
    {
        protected ShortcutException(uint cbfsErrorCode)
        {
            CBFSErrorCode = cbfsErrorCode;
        }

        public uint CBFSErrorCode { get; }
    }

    /// <summary>The shortcut's content is still being produced for an earlier open (ERROR_BUSY).</summary>
    public class ShortcutAlreadyProcessingException : ShortcutException
    {
        public ShortcutAlreadyProcessingException() : base(170)
        {
        }
    }

    /// <summary>The shortcut's content was queued and is not cached yet (ERROR_NOT_READY).</summary>
    public class ShortcutNotReadyException : ShortcutException
    {
        public ShortcutNotReadyException() : base(21)
        {
        }
    }
}
