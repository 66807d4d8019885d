/*
 * Holds an organization's name, key derivation salt and iteration count, users and groups on top
 * of the key fields of its base holder. Built from a parsed JSON dictionary, it reads the scalar
 * fields and the user entries. Each user is resolved through an id-keyed instance store, so a user
 * already in the store is reused; groups are not read here. GetDictionaryRepresentation writes the
 * fields back out, but only for a local key server.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common;

namespace Rentevia.Core
{
    public class KeyServerOrganization : KeyServerKeyHolder
    {
        #region Json keys

        public const string ETAG_JSON_KEY = "etag";
        public const string GROUPS_JSON_KEY = "groups";
        public const string KDF_ITERATIONS_JSON_KEY = "kdfIterations";
        public const string NAME_JSON_KEY = "name";
        public const string SALT_JSON_KEY = "salt";
        public const string USERS_JSON_KEY = "users";

        #endregion Json keys

        #region Attributes

        private string _name;
        private string _salt;
        private int? _kdfIterations;
        private List<KeyServerGroup> _groups;
        private List<KeyServerUser> _users;

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Both lists start empty so Users and Groups are usable right after construction.
        /// </summary>
        public KeyServerOrganization()
        {
            Users = new List<KeyServerUser>();
            Groups = new List<KeyServerGroup>();
        }

        public KeyServerOrganization(string id, string name) : this()
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Uses a fresh instance store, so a user can only be reused from objects built within this
        /// one call.
        /// </summary>
        public KeyServerOrganization(Dictionary<string, object> dictionary) : this(dictionary, new Dictionary<int?, KeyServerBaseItem>())
        {
        }


        public KeyServerOrganization(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore) : base(dictionary, instanceStore)
        {
            Name = (string)dictionary.Get(df.aof(1695648458));
            // The value must unbox as int, so a number stored as long or double throws
            // InvalidCastException; a null value leaves KdfIterations null.
            KdfIterations = dictionary.Get(df.aof(1695646797)) != null ? (int?)(int)(dictionary.Get(df.aof(1695646797))) : null;
            Salt = (string)dictionary.Get(df.aof(1695646776));
            Users = new List<KeyServerUser>();
            // When Get yields null, the ?. skips the loop and Users stays empty.
            var users = ((List<object>)dictionary.Get(df.aof(1695658218)))?.Cast<Dictionary<string, object>>().ToList();
            if (users != null)
            {
                foreach (var userDictionary in users)
                {
                    var userId = (int?)userDictionary.Get(df.aof(1695658761));
                    // An entry without an id, or with an id the store does not hold, gets a new
                    // KeyServerUser built with the same store; a stored item that is not a
                    // KeyServerUser makes the cast throw.
                    var user = userId != null ? (KeyServerUser)instanceStore.Get(userId) : null;
                    if (user == null)
                    {
                        user = new KeyServerUser(userDictionary, instanceStore);
                    }
                    Users.Add(user);
                }
            }
            // Groups starts empty whatever the dictionary contains.
            Groups = new List<KeyServerGroup>();
        }

        #endregion Constructors

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Salt
        {
            get { return _salt; }
            set { _salt = value; }
        }

        public int? KdfIterations
        {
            get { return _kdfIterations; }
            set { _kdfIterations = value; }
        }

        public List<KeyServerGroup> Groups
        {
            get { return _groups; }
            set { _groups = value; }
        }

        public List<KeyServerUser> Users
        {
            get { return _users; }
            set { _users = value; }
        }

        #endregion Properties

        #region Methods

        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            var dictionary = new Dictionary<string, object>();
            // With localKeyServer false no field is added, so the dictionary handed to
            // RemoveNullRecursive is empty.
            if (localKeyServer)
            {
                dictionary[df.aof(1695648018)] = Id;
                dictionary[df.aof(1695648458)] = Name;
                dictionary[df.aof(1695648317)] = PublicKey;
                dictionary[df.aof(1695648290)] = EncryptedPrivateKey;
                dictionary[df.aof(1695648269)] = EncryptedAesKey;
                dictionary[df.aof(1695648272)] = EncryptedWrappingKey;
                dictionary[df.aof(1695648333)] = EncryptedKeys;
                dictionary[df.aof(1695646776)] = Salt;
                dictionary[df.aof(1695646797)] = KdfIterations;
            }
            return dictionary.RemoveNullRecursive() as Dictionary<string, object>;
        }

        #endregion Methods
    }
}
