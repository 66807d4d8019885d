/*
 * Models an organization key holder with name, salt, KDF iteration count, users and groups. It is
 * built empty, from an id and name, or from a deserialized dictionary whose nested users share one
 * instance store. GetDictionaryRepresentation writes fields back only for the local key server;
 * for any other target nothing is added before null removal.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvivia.Common;

namespace Rentevia.Core
{
    public class KeyServerOrganization : KeyServerKeyHolder
    {
        public const string ETAG_JSON_KEY = "etag";
        public const string GROUPS_JSON_KEY = "groups";
        public const string KDF_ITERATIONS_JSON_KEY = "kdfIterations";
        public const string NAME_JSON_KEY = "name";
        public const string SALT_JSON_KEY = "salt";
        public const string USERS_JSON_KEY = "users";

        public KeyServerOrganization() : base()
        {
            this.Users = new List<KeyServerUser>();
            this.Groups = new List<KeyServerGroup>();
        }

        public KeyServerOrganization(string id, string name) : this()
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Starts a fresh instance store, so reference ids resolve only within this one dictionary.
        /// </summary>
        public KeyServerOrganization(Dictionary<string, object> dictionary) : this(dictionary, new Dictionary<int?, KeyServerBaseItem>())
        {
        }

        public KeyServerOrganization(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore) : base(dictionary, instanceStore)
        {
            this.Name = (string) dictionary.Get(NAME_JSON_KEY);
            // A missing kdfIterations gives null; a present value must be a boxed int, since the
            // cast unboxes and a boxed long would throw.
            this.KdfIterations = dictionary.Get(KDF_ITERATIONS_JSON_KEY) == null ? (int?)default(int?) : (int) dictionary.Get(KDF_ITERATIONS_JSON_KEY);
            this.Salt = (string) dictionary.Get(SALT_JSON_KEY);

            this.Users = new List<KeyServerUser>();
            KeyServerUser ksUser;
            var userDictionaries = ((List<object>) dictionary.Get(USERS_JSON_KEY))?.Cast<Dictionary<string, object>>().ToList();
            if (userDictionaries != null)
            {
                foreach (var userDictionary in userDictionaries)
                {
                    // Same "_" reference-id reuse as group memberships: users already in
                    // instanceStore are shared rather than rebuilt.
                    var id = (int?)userDictionary.Get("_");
                    ksUser = id != null ? (KeyServerUser)instanceStore.Get(id) : null;
                    if (ksUser == null)
                    {
                        ksUser = new KeyServerUser(userDictionary, instanceStore);
                    }

                    this.Users.Add(ksUser);
                }
            }

            // Groups are not read from the dictionary; they always start empty here.
            this.Groups = new List<KeyServerGroup>();
        }


        #region Properties

        public string Name { get; set; }
        public string Salt { get; set; }
        public int? KdfIterations { get; set; }
        public List<KeyServerGroup> Groups { get; set; }
        public List<KeyServerUser> Users { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Only the local key server form carries fields, including the encrypted key material,
        /// salt and KDF iterations; Users and Groups are not written in either form.
        /// </summary>
        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            var dictionary = new Dictionary<string, object>();
            if (localKeyServer)
            {
                dictionary[ID_JSON_KEY] = this.Id;
                dictionary[NAME_JSON_KEY] = this.Name;
                dictionary[PUBLIC_KEY_JSON_KEY] = this.PublicKey;
                dictionary[CoreConstants.ENCRYPTED_PRIVATE_KEY_JSON_KEY] = this.EncryptedPrivateKey;
                dictionary[CoreConstants.ENCRYPTED_AES_KEY_JSON_KEY] = this.EncryptedAesKey;
                dictionary[CoreConstants.ENCRYPTED_WRAPPING_KEY_JSON_KEY] = this.EncryptedWrappingKey;
                dictionary[CoreConstants.ENCRYPTED_KEYS_JSON_KEY] = this.EncryptedKeys;
                dictionary[SALT_JSON_KEY] = this.Salt;
                dictionary[KDF_ITERATIONS_JSON_KEY] = this.KdfIterations;
            }

            // Drops null-valued entries, so unset values such as a missing salt are omitted; the
            // as-cast yields null if the helper returns another type.
            var dic = dictionary.RemoveNullRecursive() as Dictionary<string, object>;
            return dic;
        }

        #endregion
    }
}
