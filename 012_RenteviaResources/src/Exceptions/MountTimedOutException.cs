/*
 * Signals a mount that timed out, as a FileSystemException whose Title and Message come from Error
 * resource strings, not from constructor arguments.
 */
namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception if the mount timed out
    /// </summary>
    public class MountTimedOutException : FileSystemException
    {
        #region MountTimedOutException()
        public MountTimedOutException()
            : base()
        {
        }
        #endregion

        public override string Title
        {
            get
            {
                return Error.FileSystemException_GeneralMount_Title;
            }
        }

        public override string Message
        {
            get
            {
                // Only this message differs from MountAsPnpFailedException, which shares the same
                // title.
                return Error.FileSystemException_MountTimed_Message;
            }
        }
    }
}
