/*
 * Declares exception types for key-server and filename failures, so each failure kind can be told
 * apart by its type. Most of them only override Message with a localized string.
 * ExpiredClientIdException adds nothing to its base. FilenameDecryptionFailedException gives a
 * FailureReason instead of a Message.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    #region Flow Exceptions
    public class ExpiredClientIdException : KeyServerException
    {
    }

    /// <summary>
    /// Overrides FailureReason rather than Message, unlike the key-server exceptions below.
    /// </summary>
    public class FilenameDecryptionFailedException : SecDetailedException
    {
        public override string FailureReason => SecStrings.DESC_CouldNotDecryptTheFilename;
    }
    #endregion

    #region Internal Exceptions
    public class GroupMembershipNotFoundException : KeyServerException
    {
        public override string Message => SecStrings.MSG_InternalErrorGroupMembershipNotFound;
    }

    public class GroupNotFoundException : KeyServerException
    {
        public override string Message => SecStrings.MSG_GroupNotFound;
    }

    public class InvalidClientIdException : KeyServerException
    {
        public override string Message => SecStrings.MSG_YourBcVersionNotValidPleaseUpdate;
    }

    public class InvalidGrantException : KeyServerException
    {
        public override string Message => SecStrings.MSG_WrongCredentials;
    }

    public class InvalidKeyFileException : KeyServerException
    {
        public override string Message => SecStrings.MSG_KeyFileIsNotValid;
    }

    /// <summary>
    /// Its message tells the user that the device was unlinked elsewhere.
    /// </summary>
    public class InvalidRefreshTokenException : KeyServerException
    {
        public override string Message => SecStrings.MSG_DeviceUnlinkedExternally;
    }

    public class KeyHolderNotFoundException : KeyServerException
    {
        public override string Message => SecStrings.MSG_KeyholderNotFound;
    }
    #endregion
}
