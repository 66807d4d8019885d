/*
 * A closed set of key kinds, each pairing a display name, returned by ToString, with the name used
 * in JSON key maps.
 */
using System.Collections.Generic;
using Rentevia.Core.Encryption;

namespace Rentevia.Core.Encryption
{
    public sealed class KeyType
    {
        private readonly string _name;
        private readonly string _jsonValue;

        /// <summary>
        /// The constructor is private, so the three static fields are the only instances, and
        /// comparing references is enough to tell kinds apart.
        /// </summary>
        private KeyType(string name, string jsonValue)
        {
            _name = name;
            _jsonValue = jsonValue;
        }

        public static readonly KeyType FILENAME = new KeyType("FILENAME","fileNameKey");
        public static readonly KeyType GROUP_MEMBERSHIP = new KeyType("GROUP_MEMBERSHIP","groupMembershipKey");
        public static readonly KeyType ANALYTICS = new KeyType("ANALYTICS","analyticsKey");

        public string JsonValue
        {
            get
            {
                return _jsonValue;
            }
        }

        public override string ToString()
        {
            return _name;
        }

        //needed instead of values property
        public static List<KeyType> GetValues()
        {
            // Returns a new list on each call, so a caller may change it without affecting anyone
            // else.
            return new List<KeyType>
            {
                FILENAME,
                GROUP_MEMBERSHIP,
                ANALYTICS
            };
        }
    }
}
