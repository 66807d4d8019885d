/*
 * Adds a list of group memberships to an organization-member key holder, left empty by the
 * parameterless constructor or filled from a deserialized dictionary.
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
    public abstract class KeyServerGroupMemberKeyHolder : KeyServerOrganizationMemberKeyHolder
    {
        public const string GROUP_MEMBERSHIPS_JSON_KEY = "groupMemberships";

        protected KeyServerGroupMemberKeyHolder() : base()
        {
            this.GroupMemberShips = new List<KeyServerMembership>();
        }
        protected KeyServerGroupMemberKeyHolder(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore) : base(dictionary, instanceStore)
        {
            this.GroupMemberShips = new List<KeyServerMembership>();

            // The groupMemberships entry must be a List<object> of string-keyed dictionaries, or
            // the casts throw; when absent the list stays empty.
            var dictionaries = ((List<object>)dictionary.Get(GROUP_MEMBERSHIPS_JSON_KEY))?.Cast<Dictionary<string, object>>().ToList();
            if (dictionaries != null)
            {
                foreach (var group in dictionaries)
                {
                    // An entry's "_" field is a reference id into instanceStore: an instance
                    // already stored under it is reused, otherwise a new membership is built from
                    // the entry with the same store passed down.
                    var id = (int?)group.Get("_");
                    var membership = id != null ? (KeyServerMembership)instanceStore.Get(id) : null;

                    if (membership == null)
                    {
                        membership = new KeyServerMembership(group, instanceStore);
                    }

                    this.GroupMemberShips.Add(membership);
                }
            }
        }

        public List<KeyServerMembership> GroupMemberShips { get; set; }
    }
}
