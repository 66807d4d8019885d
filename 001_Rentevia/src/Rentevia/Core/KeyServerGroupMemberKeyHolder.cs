/*
 * Extends an organization member's key holder with the list of its group memberships. The
 * dictionary constructor first passes the parsed JSON and the shared instance store to the base.
 * It then walks the membership entries. For each one it reuses a membership already in the store
 * under the entry's id, or otherwise builds one from the entry with the same store.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common;

namespace Rentevia.Core
{
    public abstract class KeyServerGroupMemberKeyHolder : KeyServerOrganizationMemberKeyHolder
    {
        #region Json keys

        public const string GROUP_MEMBERSHIPS_JSON_KEY = "groupMemberships";

        #endregion Json keys

        #region Attributes

        private List<KeyServerMembership> _groupMemberShips;

        #endregion Attributes

        #region Constructors

        protected KeyServerGroupMemberKeyHolder()
        {
            // Starting empty lets callers add memberships without a null check.
            GroupMemberShips = new List<KeyServerMembership>();
        }

        protected KeyServerGroupMemberKeyHolder(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore) : base(dictionary, instanceStore)
        {
            GroupMemberShips = new List<KeyServerMembership>();
            // If Get yields null here, ?. leaves the list null and no memberships are added; a
            // value that is not a list of dictionaries makes the casts throw.
            var groupMemberShips = ((List<object>)dictionary.Get(df.aof(1695646894)))?.Cast<Dictionary<string, object>>().ToList();
            if (groupMemberShips != null)
            {
                foreach (var memberDictionary in groupMemberShips)
                {
                    var memberShipId = (int?)memberDictionary.Get(df.aof(1695658761));
                    var memberShip = memberShipId != null ? (KeyServerMembership)instanceStore.Get(memberShipId) : null;
                    if (memberShip == null)
                    {
                        memberShip = new KeyServerMembership(memberDictionary, instanceStore);
                    }
                    GroupMemberShips.Add(memberShip);
                }
            }
        }

        #endregion Constructors

        #region Properties

        public List<KeyServerMembership> GroupMemberShips
        {
            get { return _groupMemberShips; }
            set { _groupMemberShips = value; }
        }

        #endregion Properties
    }
}
