/*
 * Links a key holder to a group by ids and object reference, with an encrypted membership key, a
 * type and a read-only owner flag.
 */
using System;
using Rentevia.Core.IEncryption.IKeys;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.IUserManagment
{
    public interface IGroupMembership
    {
        String Id { get; set; }
        String GroupId { get; set; }
        String KeyHolderId { get; set; }
        IGroup Group { get; set; }
        IEncryptedAesKey EncryptedMembershipKey { get; set; }
        String Type { get; set; }
        bool IsOwner { get; }
    }
}
