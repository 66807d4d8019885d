/*
 * Key server group with name, hash, type and member list, inheriting group membership,
 * organization and key fields from its parent interfaces.
 */
using System;
using System.Collections.Generic;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerGroup : IKeyServerGroupMemberKeyHolder
    {
        String Name { get; set; }
        String Hash { get; set; }

        String Type { get; set; }
        List<IKeyServerMembership> Member { get; set; }

       bool Modfied { get; set; }

        bool IsOwnedByCurrentKeyHolder { get; set; }
    }
}
