/*
 * Holds one key server policy as a pair of strings, a key and a value. It can be built empty, from
 * two strings, from a KeyValuePair or from a parsed JSON object.
 */
using System.Collections.Generic;
using Fenvivia.Common;

namespace Rentevia.Core
{
    public class KeyServerPolicy
    {
        #region Attributes

        private string _key;
        private string _value;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Leaves Key and Value null until they are set.
        /// </summary>
        public KeyServerPolicy()
        {
        }

        /// <summary>
        /// Copies the pair's Key and Value through the two-string constructor.
        /// </summary>
        public KeyServerPolicy(KeyValuePair<string, string> pair) : this(pair.Key, pair.Value)
        {
        }

        public KeyServerPolicy(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Reads a policy as the key server sends it, an object with "key" and "value".
        /// </summary>
        public KeyServerPolicy(Dictionary<string, object> dictionary) : this((string)dictionary.Get("key"), (string)dictionary.Get("value"))
        {
        }

        #endregion Constructors

        #region Properties

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #endregion Properties
    }
}
