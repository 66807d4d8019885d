/*
 * Fixed set of key kinds: the private constructor limits instances to the three static fields, so
 * equality is by reference. ToString gives the readable name, JsonValue gives the name used in key
 * server dictionaries, and GetValues returns a new list on each call.
 */
using System.Collections.Generic;

namespace Rentevia.Core.Encryption
{
  public sealed class KeyType
  {
    public static readonly KeyType FILENAME = new KeyType("Filename Key", "filename");
    public static readonly KeyType GROUP_MEMBERSHIP = new KeyType("Group Membership Key", "locationSharing");
    public static readonly KeyType ANALYTICS = new KeyType("Analytics Key", "analytics");

    private readonly string _plainName;
    private readonly string _jsonValue;

    private KeyType(string plainName, string jsonValue)
    {
      _plainName = plainName;
      _jsonValue = jsonValue; ;
    }

    public string JsonValue
    {
      get {
        return _jsonValue;
      }
    }

    public override string ToString()
    {
      return _plainName;
    }

    public static List<KeyType> GetValues()
    {
      return new List<KeyType> {FILENAME, GROUP_MEMBERSHIP, ANALYTICS };
    }
  }
}
