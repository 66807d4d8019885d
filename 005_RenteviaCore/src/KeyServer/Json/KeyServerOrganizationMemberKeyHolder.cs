using Fenvivia.Common;
using System.Collections.Generic;

namespace Rentevia.Core.KeyServer.Json
{
    /// <summary>
    /// <see cref="KeyServerOrganizationMemberKeyHolder"/> represents an organization member inside a keyserver response
    /// </summary>
    public abstract class KeyServerOrganizationMemberKeyHolder : KeyServerKeyHolder
    {
        /// <summary>
        /// ORGANIZATION_JSON_KEY = "organization"
        /// </summary>
        public const string ORGANIZATION_JSON_KEY = @"organization";

        /// <summary>
        /// ORGANIZATION_ID_JSON_KEY = "organizationId"
        /// </summary>
        public const string ORGANIZATION_ID_JSON_KEY = @"organizationId";

        /// <summary>
        /// Initializes a new <see cref="KeyServerOrganizationMemberKeyHolder"/>.
        /// </summary>
        protected KeyServerOrganizationMemberKeyHolder()
        {
        }

        /// <summary>
        /// Initializes a new <see cref="KeyServerOrganizationMemberKeyHolder"/> with underlying dictionary.
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="instanceStore"></param>
        protected KeyServerOrganizationMemberKeyHolder(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore)
            : base(dictionary, instanceStore)
        {
            var organization = (Dictionary<string, object>)dictionary.Get(ORGANIZATION_JSON_KEY);

            // A missing organization gives an empty instance instead of null, so callers can read
            // Organization without a null check.
            if (organization == null)
            {
                Organization = new KeyServerOrganization();
            }
            else
            {
                // Reuses an organization already built during this parse when the hash code
                // matches, so members of one organization share one instance.
                var instanceHashCode = (int?)organization.Get(KeyServerBaseItem.INSTANCE_HASH_CODE_NAME);

                Organization = instanceHashCode.HasValue ? (KeyServerOrganization)instanceStore.Get(instanceHashCode) : null;
                if (Organization == null)
                {
                    // The instance store is not passed on here, so objects nested inside the
                    // organization are not shared with the rest of the parse.
                    Organization = new KeyServerOrganization(organization);
                }
            }
        }

        /// <summary>
        /// Gets the organization this user belongs to.
        /// </summary>
        public KeyServerOrganization Organization { get; set; }
    }
}
