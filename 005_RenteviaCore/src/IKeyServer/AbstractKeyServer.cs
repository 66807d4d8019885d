/*
 * Base class for a key server client. Subclasses implement async calls for users, key holders,
 * groups, memberships and organizations, and every one of them takes a CancellationToken except
 * InvalidateCache and GetFirstUserEmail. Key material goes in and out as strings, so callers
 * encrypt and serialize keys before passing them in. Uri and IsLocal carry no [DataMember]
 * attribute, so DataContractSerializer leaves them out.
 */
using System.Threading;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Collections.Generic;

using Rentevia.Core.ISessions.ISettings;
using Rentevia.Core.IUserManagment;

namespace Rentevia.Core.IKeyServer
{
    [DataContract]
    public abstract class AbstractKeyServer
    {
        /// <summary>
        /// Plain auto-property with no validation here; whatever the caller assigns is kept as is.
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Plain settable flag; nothing in this class reads it.
        /// </summary>
        public bool IsLocal { get; set; }

        /// <summary>
        /// Abstract, so each subclass decides where its settings are stored. The fully qualified
        /// type is the same IKeyServerSettings brought in by the using directive.
        /// </summary>
        public abstract ISessions.ISettings.IKeyServerSettings Settings { get; set; }

        public abstract Task<IKeyServerOrganization> GetOrganization(string organizationId,
            CancellationToken cancellationToken);

        public abstract Task<IKeyServerUser> GetKeyHolderByEmail(string email, CancellationToken cancellationToken);

        public abstract Task<IKeyServerUser> GetUserByEmail(string email, CancellationToken cancellationToken);

        /// <summary>
        /// returnNullOnKeyExpired is optional and false by default, so callers must pass true
        /// explicitly to ask for null in the key-expired case.
        /// </summary>
        public abstract Task<IKeyServerUser> GetUser(string userId, CancellationToken cancellationToken,
            bool returnNullOnKeyExpired = false);

        /// <summary>
        /// preferCache is optional and false by default; apart from InvalidateCache, it is the only
        /// cache control in this class.
        /// </summary>
        public abstract Task<IKeyServerKeyHolder> GetKeyholder(string id, CancellationToken cancellationToken,
            bool preferCache = false);

        /// <summary>
        /// Replaces the whole user record, names and email together with the encrypted keys, salt,
        /// password hash and KDF iteration count, so every field has to be supplied even when only
        /// one changes.
        /// </summary>
        public abstract Task UpdateUser(string userid, string firstname,
            string lastname, string email, string encryptedAesKey, string encryptedPrivateKey, string publicKeyAsString,
            string saltAsString, string passwordHash, string s, int kdfIterations, CancellationToken token);

        public abstract Task UnlinkDevice(string userId, CancellationToken token);

        /// <summary>
        /// hashOrName takes one string for either kind of group, and adhoc tells the implementation
        /// which kind it is.
        /// </summary>
        public abstract Task<string> CreateGroup(string hashOrName, bool adhoc,
            IList<IGroupMembership> memberships, string publicKey, string encryptedPrivateKey, string encryptedAesKey,
            CancellationToken cancellationToken);

        /// <summary>
        /// twoLetterIsoRegionName takes a code such as "US" from RegionInfo.TwoLetterISORegionName;
        /// the password arrives already hashed, together with its salt and KDF iteration count.
        /// </summary>
        public abstract Task<string> CreateUser(string firstname, string lastname, string email,
            string twoLetterIsoRegionName, string encryptedAesKey, string encryptedPrivateKey, string publicKeyAsString,
            string saltAsString, string passwordHash, int kdfIterations, bool newsLetterSigUp,
            CancellationToken token);

        /// <summary>
        /// Takes a password hash rather than the password, so hashing happens before this call.
        /// </summary>
        public abstract Task Auth(string email, string passwordHash, bool storePassword, CancellationToken cancellationToken);

        public abstract Task<List<IKeyServerMembership>> GetGroupMembers(string groupId, CancellationToken cancellationToken);

        public abstract Task DeleteGroupMembership(string id, CancellationToken token);

        /// <summary>
        /// The three membership creators differ only in their target (a user as owner, a plain
        /// user, or a child group), and each one expects the membership key already encrypted.
        /// </summary>
        public abstract Task<string> CreateGroupMemberShipForUserAsOwner(string groupId, string userId,
            string encryptedMemberShipKey,
            CancellationToken cancellationToken);

        public abstract Task<string> CreateGroupMemberShipForUser(string groupId, string userId,
            string encryptedMemberShipKey,
            CancellationToken cancellationToken);

        public abstract Task<string> CreateGroupMemberShipForGroup(string parentGroupId, string childGroupId,
            string encryptedMemberShipKey,
            CancellationToken cancellationToken);

        public abstract Task UpdateGroup(string groupId, string groupName, string encryptedAesKey,
            string encryptedPrivateKey, string publicKey, CancellationToken cancellationToken);

        public abstract Task<IKeyServerUser> GetModifiedUser(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// Synchronous and without a token, unlike every other operation apart from
        /// GetFirstUserEmail.
        /// </summary>
        public abstract void InvalidateCache();

        /// <summary>
        /// Changes only the culture string, for example "de-DE", without sending the full record
        /// that UpdateUser needs.
        /// </summary>
        public abstract Task UpdateUserChangeLangauge(string userid, string newCulture, CancellationToken ctoken);

        public abstract Task DeleteGroup(string groupId, CancellationToken ctoken);

        public abstract Task SetGroupMembershipType(string groupMemberShipId, string type, CancellationToken ctoken);

        public abstract Task InviteUser(string username, CancellationToken token);

        /// <summary>
        /// Takes no CancellationToken, so a caller cannot cancel it once it has started.
        /// </summary>
        public abstract Task<string> GetFirstUserEmail();
    }
}
