/*
 * Holds one key/value policy entry of a license, such as the guest read-only flag; every
 * constructor only copies a key and a value, given as a pair or separately.
 */
using System.Collections.Generic;

namespace Rentevia.Core.KeyServer
{
    public class KeyServerPolicy
    {
        public KeyServerPolicy()
        {

        }

        public KeyServerPolicy(KeyValuePair<string, string> pair)
            : this(pair.Key, pair.Value)
        {

        }

        public KeyServerPolicy(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
