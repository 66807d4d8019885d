using Org.BouncyCastle.Security;
using Fenvivia.Common;
using Fenvivia.Common.Serialization;
using System.Collections.Generic;

namespace Rentevia.Core.KeyServer.Json
{
    /// <summary>
    /// <see cref="KeyServerMembership"/> represents a key server membership
    /// </summary>
    public class KeyServerMembership : KeyServerBaseItem
    {
        #region Constants

        /// <summary>
        /// AES_ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY = "aesEncryptedMembershipKey"
        /// </summary>
        public const string AES_ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY = @"aesEncryptedMembershipKey";

        /// <summary>
        /// ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY = "encryptedMembershipKey"
        /// </summary>
        public const string ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY = @"encryptedMembershipKey";

        /// <summary>
        /// GROUP_JSON_KEY = "group"
        /// </summary>
        public const string GROUP_JSON_KEY = @"group";

        /// <summary>
        /// GROUP_ID_JSON_KEY = "groupId"
        /// </summary>
        public const string GROUP_ID_JSON_KEY = @"groupId";

        /// <summary>
        /// KEY_HOLDER_JSON_KEY = keyHolder
        /// </summary>
        public const string KEY_HOLDER_JSON_KEY = @"keyHolder";

        /// <summary>
        /// KEY_HOLDER_ID_JSON_KEY = "keyHolderId"
        /// </summary>
        public const string KEY_HOLDER_ID_JSON_KEY = @"keyHolderId";

        /// <summary>
        /// KEY_HOLDER_USER_JSON_KEY = "keyHolderUser"
        /// </summary>
        public const string KEY_HOLDER_USER_JSON_KEY = @"keyHolderUser";

        /// <summary>
        /// KEY_HOLDER_GROUP_JSON_KEY = "keyHolderGroup"
        /// </summary>
        public const string KEY_HOLDER_GROUP_JSON_KEY = @"keyHolderGroup";

        /// <summary>
        /// MEMBERSHIP_KEY_JSON_KEY = "membershipKey"
        /// </summary>
        public const string MEMBERSHIP_KEY_JSON_KEY = @"membershipKey";

        /// <summary>
        /// TYPE_JSON_KEY = "type"
        /// </summary>
        public const string TYPE_JSON_KEY = @"type";

        #endregion

        /// <summary>
        /// Initializes a new <see cref="KeyServerMembership"/>.
        /// </summary>
        public KeyServerMembership()
        {
        }

        /// <summary>
        /// Initializes a new <see cref="KeyServerMembership"/> with the given values.
        /// </summary>
        /// <param name="groupId">id of this membership's <see cref="Group"/>.</param>
        /// <param name="keyHolderGroupId">groupId of key holder that mebership relates to.</param>
        /// <param name="keyHolderUserId">userId of key holder that mebership relates to.</param>
        /// <param name="encryptedMembershipKey">encrypted MembershipKey of this membership.</param>
        /// <param name="aesEncryptedMembershipKey">aes encrypted MembershipKey of this membership.</param>
        /// <param name="type">type of this membership.</param>
        public KeyServerMembership(string groupId, string keyHolderGroupId, string keyHolderUserId, string encryptedMembershipKey, string aesEncryptedMembershipKey, string type)
            : this()
        {
            EncryptedMembershipKey = encryptedMembershipKey;
            AesEncryptedMembershipKey = aesEncryptedMembershipKey;
            Group = new KeyServerGroup { Id = groupId };
            Type = type;

            // A group key holder takes precedence when both ids are given; the user id is then
            // ignored.
            if (keyHolderGroupId != null)
            {
                KeyHolder = new KeyServerGroup { Id = keyHolderGroupId };
            }
            else if (keyHolderUserId != null)
            {
                KeyHolder = new KeyServerUser { Id = keyHolderUserId };
            }
            else
            {
                // A membership without a key holder cannot be built, so the missing-id case fails
                // here instead of producing a half-filled object.
                throw new InvalidParameterException(@"Neither keyHolderGroupId nor keyHolderUserId is set. At least one must be set.");
            }
        }

        /// <summary>
        /// Initializes a new <see cref="KeyServerMembership"/> with underlying dictionary.
        /// </summary>
        /// <param name="dictionary"></param>
        public KeyServerMembership(Dictionary<string, object> dictionary)
            : this(dictionary, new Dictionary<int?, KeyServerBaseItem>())
        {
        }

        /// <summary>
        /// Initializes a new <see cref="KeyServerMembership"/> with underlying dictionary.
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="instanceStore"></param>
        public KeyServerMembership(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore)
            : base(dictionary, instanceStore)
        {
            EncryptedMembershipKey = (string)dictionary.Get(ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY);
            AesEncryptedMembershipKey = (string)dictionary.Get(AES_ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY);
            Type = (string)dictionary.Get(TYPE_JSON_KEY);

            // The flat id form is what the local key file writes; the nested object form comes
            // from other payloads. When both are present the flat id wins.
            var groupId = (string)dictionary.Get(GROUP_ID_JSON_KEY);
            var group = (Dictionary<string, object>)dictionary.Get(GROUP_JSON_KEY);

            if (groupId != null)
            {
                Group = new KeyServerGroup(new Dictionary<string, object>
                {
                    { ID_JSON_KEY, groupId }
                }, instanceStore);
            }
            else if (group != null)
            {
                // The instance hash code lets several memberships share one group object while
                // parsing; the store is consulted first so the same group is not built twice.
                var instanceHashCode = (int?)group.Get(KeyServerBaseItem.INSTANCE_HASH_CODE_NAME);

                Group = instanceHashCode.HasValue ? (KeyServerGroup)instanceStore.Get(instanceHashCode) : null;
                if (Group == null)
                {
                    Group = new KeyServerGroup(group, instanceStore);
                }
            }

            // A flat key holder id is always read as a user, even if it names a group, since the
            // flat form carries no type.
            var keyHolderId = (string)dictionary.Get(KEY_HOLDER_ID_JSON_KEY);
            var keyHolder = (Dictionary<string, object>)dictionary.Get(KEY_HOLDER_JSON_KEY);

            if (keyHolderId != null)
            {
                KeyHolder = new KeyServerUser(new Dictionary<string, object>
                {
                    { ID_JSON_KEY, keyHolderId }
                }, instanceStore);
            }
            else if (keyHolder != null)
            {
                var instanceHashCode = (int?)keyHolder.Get(INSTANCE_HASH_CODE_NAME);

                KeyHolder = instanceHashCode.HasValue ? (KeyServerKeyHolder)instanceStore.Get(instanceHashCode) : null;

                if (KeyHolder == null)
                {
                    // The holder kind is chosen by a substring of its type. If type is missing
                    // this throws, and if it matches neither substring KeyHolder stays null.
                    var type = (string)keyHolder.Get(TYPE_JSON_KEY);

                    if (type.Contains(KeyServerKeyHolder.USER_KEY_CONTAINS_IDENTIFIER))
                    {
                        KeyHolder = new KeyServerUser(keyHolder, instanceStore);
                    }
                    else if (type.Contains(GROUP_JSON_KEY))
                    {
                        KeyHolder = new KeyServerGroup(keyHolder, instanceStore);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the group this membership belongs to.
        /// </summary>
        public KeyServerGroup Group { get; set; }

        /// <summary>
        /// Gets the group or user this membership belongs to.
        /// </summary>
        public KeyServerKeyHolder KeyHolder { get; set; }

        /// <summary>
        /// Gets the encrypted RSA key of this membership.
        /// </summary>
        public string EncryptedMembershipKey { get; set; }

        /// <summary>
        /// Gets the encrypted aes key of this membership.
        /// </summary>
        public string AesEncryptedMembershipKey { get; set; }

        /// <summary>
        /// Gets the type of this membership, e.g. member, owner.
        /// </summary>
        public string Type { get; set; }

        #region Serialize / Deserialize

        /// <seealso cref="KeyServerBaseItem.GetDictionaryRepresentation"/>
        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            var dictionary = new Dictionary<string, object>();

            dictionary[ID_JSON_KEY] = Id;
            dictionary[ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY] = EncryptedMembershipKey;
            dictionary[AES_ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY] = AesEncryptedMembershipKey;
            dictionary[TYPE_JSON_KEY] = Type;

            // The local key file stores plain id fields that the dictionary constructor can read
            // back. The other form splits the holder into separate user and group keys, which that
            // constructor does not read.
            if (localKeyServer)
            {
                dictionary[GROUP_ID_JSON_KEY] = Group != null ? Group.Id : null;
                dictionary[KEY_HOLDER_ID_JSON_KEY] = KeyHolder != null ? KeyHolder.Id : null;
            }
            else
            {
                dictionary[GROUP_JSON_KEY] = Group != null ? Group.Id : null;

                // Anything that is not a user, including a null holder, falls into the group key;
                // the null value is then stripped below.
                if (KeyHolder is KeyServerUser)
                {
                    dictionary[KEY_HOLDER_USER_JSON_KEY] = KeyHolder != null ? KeyHolder.Id : null;
                }
                else
                {
                    dictionary[KEY_HOLDER_GROUP_JSON_KEY] = KeyHolder != null ? KeyHolder.Id : null;
                }
            }

            // Null entries are dropped so absent fields are omitted from the output rather than
            // written as nulls.
            return dictionary.RemoveNullRecursive() as Dictionary<string, object>;
        }

        #endregion

        #region Object

        /// <seealso cref="KeyServerBaseItem.ToString"/>
        public override string ToString()
        {
            // ToString always uses the non-local form, so its output differs from what is stored
            // in a local key file.
            var jsonString = JsonParser.Instance.WriteAsString(GetDictionaryRepresentation(false), JsonParser.Options.None);

            return jsonString;
        }

        #endregion
    }
}
