using Rentevia.Core.KeyServer.Json;

namespace Rentevia.Core.KeyServer
{
    /// <summary>
    /// Names of the fields that the client changes on key-server records (users, groups and group
    /// memberships), as they stand in the records' JSON.
    /// </summary>
    public static class FieldNames
    {
        public const string Password = KeyServerUser.PASSWORD_JSON_KEY;
        public const string EncryptedPrivateKey = KeyServerKeyHolder.PRIVATE_KEY_JSON_KEY;
        public const string EncryptedOrganizationKey = KeyServerUser.ORGANIZATION_KEY_JSON_KEY;
        public const string EncryptedWrappingKey = KeyServerKeyHolder.WRAPPING_KEY_JSON_KEY;
        public const string EncryptedKeys = KeyServerKeyHolder.KEYS_JSON_KEY;
        public const string AesEncryptedMembershipKey = KeyServerMembership.AES_ENCRYPTED_MEMBERSHIP_KEY_JSON_KEY;
    }
}
