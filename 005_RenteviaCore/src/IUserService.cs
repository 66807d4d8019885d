/*
 * User, key holder and group operations that name the AbstractKeyServer to act on in each call, so
 * one service can work against more than one server. Most of them are async and accept a
 * CancellationToken. The exceptions are the two ad-hoc hash calculations, which are synchronous,
 * and UpdatePoliciesAndAccountType, which takes neither a server nor a token.
 */
using Rentevia.Core.IKeyServer;
using Rentevia.Core.ISessions;
using Rentevia.Core.IUserManagment;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Rentevia.Core
{
    public interface IUserService
    {
        /// <summary>
        /// Two overloads let callers hash either raw key holder ids or IKeyHolder objects; both are
        /// synchronous and need no key server.
        /// </summary>
        string CalculateAdHocGroupHash(List<string> keyHolderIds);

        string CalculateAdHocGroupHash(List<IKeyHolder> keyHolders);

        /// <summary>
        /// preferCache mirrors the parameter of AbstractKeyServer.GetKeyholder and defaults to
        /// false.
        /// </summary>
        Task<IKeyHolder> GetKeyholder(string id, AbstractKeyServer keyServer, CancellationToken ctoken, bool preferCache = false);

        /// <summary>
        /// Takes the plain password as SecureString, whereas AbstractKeyServer.CreateUser takes
        /// encrypted keys, a salt, a password hash and KDF iterations. The optional key arguments
        /// match those of ISessionService.CreateUser.
        /// </summary>
        Task<string> CreateUser(string firstname, string lastname, string email, string twoLetterISORegionName, SecureString password,
            AbstractKeyServer keyServer, bool newsletterSignUp, CancellationToken ctoken, bool generateKeys = true, string privateKeyPem = null, string encodedAesKey = null);

        Task<IUser> GetUser(string id, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task<IUser> GetUserByEmail(string email, AbstractKeyServer keyServer, CancellationToken ctoken);

        /// <summary>
        /// Password overload; the overload after it takes a culture string instead, mirroring the
        /// split between UpdateUser and UpdateUserChangeLangauge on the key server.
        /// </summary>
        Task UpdateUser(IUser user, SecureString newPassword, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task UpdateUser(IUser user, string newCulture, AbstractKeyServer keyServer, CancellationToken ctoken);

        /// <summary>
        /// A regular group takes a name, while the ad-hoc overload below takes none; both return an
        /// IGroupMembership for the resulting group.
        /// </summary>
        Task<IGroupMembership> CreateRegularGroup(IUser user, List<IKeyHolder> members, string name, AbstractKeyServer keyServer,
            CancellationToken ctoken);

        Task<IGroupMembership> CreateAdHocGroup(IUser user, List<IKeyHolder> members, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task<List<IGroupMembership>> GetGroupMembers(IRegularGroup group, AbstractKeyServer keyServer,
            CancellationToken ctoken);

        /// <summary>
        /// asOwner defaults to false; setting it matches the key server's separate
        /// CreateGroupMemberShipForUserAsOwner call.
        /// </summary>
        Task<IList<IGroupMembership>> AddMembersToGroup(IGroup group, List<IGroupMemberKeyHolder> membersToAdd, AbstractKeyServer keyServer,
            CancellationToken ctoken, bool asOwner = false);

        Task RemoveMembersFromGroup(IGroup group, List<IGroupMemberKeyHolder> membersToRemove, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task UnlinkDevice(string id, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task<IUser> GetKeyholderByEmail(string email, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task<IUser> GetModifiedUser(AbstractKeyServer keyServer, IUser user, CancellationToken cancellationToken);

        Task RenameGroup(IRegularGroup group, string groupName, AbstractKeyServer keyServer, CancellationToken cancellationToken);

        Task<IOrganization> GetOrganization(IUser user, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task DeleteGroup(IRegularGroup regularGroup, AbstractKeyServer keyServer, CancellationToken cancellationToken);

        /// <summary>
        /// Paired with UnsetGroupMembershipOwner, which undoes the owner flag on the same
        /// membership.
        /// </summary>
        Task SetGroupMembershipOwner(IGroupMembership groupMembership, AbstractKeyServer keyServer, CancellationToken ctoken);

        Task UnsetGroupMembershipOwner(IGroupMembership groupMembership, AbstractKeyServer keyServer, CancellationToken ctoken);

        /// <summary>
        /// Apart from the hash calculations, the only member with no key server and no
        /// CancellationToken, so it cannot be cancelled.
        /// </summary>
        Task UpdatePoliciesAndAccountType(IUser user, List<IKeyServerPolicy> polices, string accountType);
    }
}
