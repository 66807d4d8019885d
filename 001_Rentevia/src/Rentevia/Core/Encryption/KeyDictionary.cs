/*
 * Maps each supported KeyType to its encrypted AES key, and converts to and from the string
 * dictionary exchanged with the key server, keyed by KeyType.JsonValue.
 */
using Rentevia.UI.WPF;
using Fenvivia.Common.Cryptography.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Core.Encryption
{
  public class KeyDictionary : Dictionary<KeyType, IEncryptedAesKey>
  {
    private readonly IEncryptionService _encryptionService = BCApp.ServicesHolder.EncryptionService;

    public KeyDictionary()
      : base()
    {

    }

    public KeyDictionary(Dictionary<String, String> jsonDictonary)
      : base()
    {
      // Input entries that match no KeyType are skipped, and types missing from the input are
      // simply not added.
      foreach (var keyType in KeyType.GetValues())
      {
        // key is supported by client
        if (jsonDictonary.ContainsKey(keyType.JsonValue))
        {
          IEncryptedAesKey encryptedAesKey = _encryptionService.GetEncryptedAesKey(jsonDictonary[keyType.JsonValue]);
          this.Add(keyType, encryptedAesKey);
        }
      }
    }

    public Dictionary<String, String> ConvertForKeyServer()
    {
      Dictionary<String, String> jsonKeyDictionary = new Dictionary<string, string>();

      foreach (var keyTypeMapping in this)
      {
        jsonKeyDictionary.Add(keyTypeMapping.Key.JsonValue, keyTypeMapping.Value.Value);
      }

      return jsonKeyDictionary;
    }

    public IEncryptedAesKey SingleOrDefault(KeyType keyType)
    {
      var tuple = this.FirstOrDefault(e => e.Key.Equals(keyType));

      // With no match, FirstOrDefault yields the default pair, whose key is null, so any pair that
      // was found differs from it.
      if (tuple.Equals(default(KeyValuePair<KeyType, IEncryptedAesKey>)))
      {
        return null;
      }

      return tuple.Value;
    }
  }
}
