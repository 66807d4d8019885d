/*
 * Links a key holder to a group by their ids, carrying an encrypted membership key, the group
 * object and a type.
 */
using System;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerMembership : IKeyServerIdHolder
    {
        String Id { get; set; }
        String KeyholderId { get; set; }
        String GroupId { get; set; }
        String EncryptedMembershipKey { get; set; }

        IKeyServerGroup Group { get; set; }

        String Type { get; set; }
    }
}
