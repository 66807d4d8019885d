/*
 * Defines two internal exceptions that store the value passed to their constructor and append it
 * verbatim to a fixed English prefix in Message. A null value simply leaves the message ending
 * after the prefix.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    #region Internal Exceptions
    public class InvalidEncryptedFilenameException : SecInternalException
    {
        private readonly string _details;

        public InvalidEncryptedFilenameException(string details)
        {
            _details = details;
        }

        public override string Message => "Filename part isn't encrypted: " + _details;
    }

    public class InvalidKeyHolderIdException : SecInternalException
    {
        private readonly string _id;

        public InvalidKeyHolderIdException(string id)
        {
            _id = id;
        }

        public override string Message => "Invalid KeyHolder id: " + _id;
    }
    #endregion
}
