/*
 * Maps each KeyType to an encrypted AES key, and converts to and from string-keyed dictionaries
 * that use each type's JsonValue as the key.
 */
using Rentevia.Encryption;
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Encryption;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.Encryption
{
    public class KeyDictionary : Dictionary<KeyType, IEncryptedAesKey>
    {
        public KeyDictionary()
        {
        }

        public KeyDictionary(Dictionary<String, String> jsonDictonary)
        {
            // Only the three known key types are looked up; entries with any other name are
            // ignored, and a null input dictionary throws.
            foreach (var keyType in KeyType.GetValues())
            {
                if (jsonDictonary.ContainsKey(keyType.JsonValue))
                {
                    var value = EncryptionService.Instance.GetEncryptedAesKey(jsonDictonary[keyType.JsonValue]);
                    this.Add(keyType, value);
                }
            }
        }

        public Dictionary<String, String> ConvertForKeyServer()
        {
            Dictionary<String, String> result = new Dictionary<string, string>();
            foreach (var keyValuePair in this)
            {
                // The inverse of the parsing constructor: each key type becomes its JsonValue
                // name, and each key becomes its Value string.
                result.Add(keyValuePair.Key.JsonValue, keyValuePair.Value.Value);
            }
            return result;
        }

        public IEncryptedAesKey SingleOrDefault(KeyType keyType)
        {
            // KeyType does not override Equals, so this matches by reference, which works because
            // only its static instances exist. An absent type yields the default pair and
            // therefore null.
            var pair = this.FirstOrDefault(x => x.Key.Equals(keyType));
            return pair.Equals(default (KeyValuePair<KeyType, IEncryptedAesKey>))?(IEncryptedAesKey)null:pair.Value;
        }
    }
}
