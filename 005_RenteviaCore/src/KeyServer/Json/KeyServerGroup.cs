/*
 * Models a key server group and its members as the client exchanges them with the server. A group
 * is either built locally from a name, a hash and a set of keys, or parsed from a response
 * dictionary. When parsed, nested member entries go through the shared instance store, so repeated
 * "$id" references give the same KeyServerMembership object. GetDictionaryRepresentation writes
 * the group back and leaves out the member list for the local key server. Type and Hash decide
 * which kind of group it is.
 */
namespace Rentevia.Core.KeyServer.Json
{
    using System.Collections.Generic;
    using System.Linq;
    using Rentevia.Core.Encryption;
    using Fenvivia.Common;

    public class KeyServerGroup : KeyServerGroupMemberKeyHolder
    {
        public const string GROUP_MEMBERS_JSON_KEY = "groupMembers";
        public const string HASH_JSON_KEY = "hash";
        public const string NAME_JSON_KEY = "name";
        public const string TYPE_JSON_KEY = "type";
        public const string MS_TEAMS_TYPE = "msteams";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string groupName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string groupHash;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string groupType;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<KeyServerMembership> members;

        /// <summary>
        /// This chains implicitly to KeyServerKeyHolder(), so a group built here starts with an
        /// empty EncryptedKeys dictionary and no members.
        /// </summary>
        public KeyServerGroup()
        {
            Members = new List<KeyServerMembership>();
        }

        public KeyServerGroup(string name, string hash, KeyTuple keys)
            : this()
        {
            Name = name;
            Hash = hash;
            PublicKey = keys.PublicKey.AsString();
            // These two are read without a null check, so the tuple must carry both; the wrapping
            // key and the key map below may be absent.
            EncryptedPrivateKey = keys.EncryptedPrivateKey.Value;
            EncryptedAesKey = keys.EncryptedAesKey.Value;
            // The cast to object makes != a reference comparison, bypassing any == operator the
            // key type may define.
            EncryptedWrappingKey = (object) keys.EncryptedWrappingKey != null ? keys.EncryptedWrappingKey.Value : null;
            // A null map sets EncryptedKeys to null, replacing the empty dictionary the base
            // constructor made.
            EncryptedKeys = keys.EncryptedKeys != null ? keys.EncryptedKeys.ConvertForKeyServer() : null;
        }

        /// <summary>
        /// A fresh store means $id references resolve only within this one group's dictionary.
        /// </summary>
        public KeyServerGroup(Dictionary<string, object> dictionary)
            : this(dictionary, new Dictionary<int?, KeyServerBaseItem>())
        {
        }

        public KeyServerGroup(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore)
            : base(dictionary, instanceStore)
        {
            Hash = (string) dictionary.Get(KeyServerGroup.HASH_JSON_KEY);
            Type = (string) dictionary.Get(KeyServerGroup.TYPE_JSON_KEY);
            Name = (string) dictionary.Get(KeyServerGroup.NAME_JSON_KEY);
            // This is needed because this constructor chains to the base rather than to
            // KeyServerGroup(), so Members would otherwise be null.
            Members = new List<KeyServerMembership>();
            // An absent or null list leaves Members empty. Any element that is not a
            // Dictionary<string, object> makes ToList throw InvalidCastException.
            List<Dictionary<string, object>> membersDictionaryList = ((List<object>) dictionary.Get(KeyServerGroup.GROUP_MEMBERS_JSON_KEY))?.Cast<Dictionary<string, object>>().ToList();
            if (membersDictionaryList != null)
            {
                foreach (var memberDictionary in membersDictionaryList)
                {
                    KeyServerMembership member;
                    int? id = (int?) memberDictionary.Get(KeyServerBaseItem.REF_ID_JSON_KEY);
                    // A member whose $id is already in the store reuses that object instead of
                    // being parsed again. The cast throws if the stored item is of another type.
                    member = id != null ? (KeyServerMembership) instanceStore.Get(id) : null;

                    if (member == null)
                    {
                        member = new KeyServerMembership(memberDictionary, instanceStore);
                    }

                    Members.Add(member);
                }
            }
        }

        public string Name
        {
            get
            {
                return groupName;
            }

            set
            {
                groupName = value;
            }
        }

        public string Hash
        {
            get
            {
                return groupHash;
            }

            set
            {
                groupHash = value;
            }
        }

        public string Type
        {
            get
            {
                return groupType;
            }

            set
            {
                groupType = value;
            }
        }

        public List<KeyServerMembership> Members
        {
            get
            {
                return members;
            }

            set
            {
                members = value;
            }
        }

        public bool IsRegular
        {
            get
            {
                bool booleanValue = object.Equals(p.es(1621399090), Type);
                return booleanValue;
            }
        }

        /// <summary>
        /// Ad-hoc groups are the ones named by the hash of their members' ids; other groups carry
        /// no hash.
        /// </summary>
        public bool IsAdHoc
        {
            get
            {
                return Hash != null;
            }
        }

        /// <summary>
        /// Groups that mirror a Microsoft Teams team; the key server gives them their own type.
        /// </summary>
        public bool IsMsTeams
        {
            get
            {
                // The comparison uses string's ordinal, case-sensitive Equals, and a null Type
                // gives false.
                return object.Equals(KeyServerGroup.MS_TEAMS_TYPE, Type);
            }
        }

        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary[KeyServerBaseItem.ID_JSON_KEY] = Id;
            dictionary[KeyServerGroup.HASH_JSON_KEY] = Hash;
            dictionary[KeyServerGroup.NAME_JSON_KEY] = Name;
            dictionary[KeyServerGroup.TYPE_JSON_KEY] = Type;
            dictionary[KeyServerKeyHolder.AES_KEY_JSON_KEY] = EncryptedAesKey;
            dictionary[KeyServerKeyHolder.WRAPPING_KEY_JSON_KEY] = EncryptedWrappingKey;
            dictionary[KeyServerKeyHolder.PRIVATE_KEY_JSON_KEY] = EncryptedPrivateKey;
            dictionary[KeyServerKeyHolder.PUBLIC_KEY_JSON_KEY] = PublicKey;
            dictionary[KeyServerKeyHolder.KEYS_JSON_KEY] = EncryptedKeys;
            // With localKeyServer true, only the group's own fields and keys are written.
            // Otherwise each member is added too, always written with false.
            if (!localKeyServer)
            {
                List<Dictionary<string, object>> membersDictionaryList = Members.Select(entry => entry.GetDictionaryRepresentation(false)).ToList();
                dictionary[KeyServerGroup.GROUP_MEMBERS_JSON_KEY] = membersDictionaryList;
            }

            // Unset properties go in as null entries and are left to RemoveNullRecursive. The as
            // cast yields null if that call returns anything other than a Dictionary<string,
            // object>.
            Dictionary<string, object> cleanedDictionary = dictionary.RemoveNullRecursive() as Dictionary<string, object>;
            return cleanedDictionary;
        }
    }
}
