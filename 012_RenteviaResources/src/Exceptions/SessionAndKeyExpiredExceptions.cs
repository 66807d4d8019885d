/*
 * Defines SessionException, the base for session failures here and for PasswordExpiredException,
 * and KeyExpiredException, whose Message always returns the same resource text.
 */
using System;

namespace Rentevia.Resources.Exceptions
{
    public class SessionException : Exception
    {
    }

    public class KeyExpiredException : SessionException
    {
        public int PasswordLengthMin { get; set; }
        public string ID { get; set; }
        public bool MasterKey { get; set; }
        public object UserObject { get; set; }

        /// <summary>
        /// With this constructor the properties keep their defaults: zero, null and false.
        /// </summary>
        public KeyExpiredException() : base() { }

        public KeyExpiredException(int passwordLengthMin, string id, bool masterKey, object userObject)
        {
            PasswordLengthMin = passwordLengthMin;
            ID = id;
            MasterKey = masterKey;
            UserObject = userObject;
        }

        public override string Message
        {
            get { return Error.KeyExpired; }
        }
    }
}
