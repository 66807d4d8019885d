/*
 * A group identified by a hash taken from key server data, which also serves as its display name.
 */
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core.UserManagement.Domain
{
    /// <summary>
    /// An ad hoc group is a constructed group of users who want to share documents.
    /// </summary>
    public class AdHocGroup : AbstractGroup
    {
        public string Hash { get; private set; }

        /// <summary>
        /// Starts with an empty instance store, so every membership is created anew rather than
        /// reused.
        /// </summary>
        public AdHocGroup(KeyServer.Json.KeyServerGroup ksGroup, IEncryptionService encryptionService) : this(ksGroup, new Dictionary<KeyServer.Json.KeyServerBaseItem, object>(), encryptionService)
        {
        }

        public AdHocGroup(KeyServer.Json.KeyServerGroup ksGroup, Dictionary<KeyServer.Json.KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService) : base(ksGroup, instanceStore, encryptionService)
        {
            Hash = ksGroup.Hash;
        }

        public override string DisplayName => Hash;

        public override void Merge(IGroup otherGroup, CancellationToken cancellationToken)
        {
            Fenvivia.Common.Logging.Log.RefreshUser.Info($"AdHocGroup(Id = {Id}) merging with latest KeyServer data");
            // Throws InvalidCastException if otherGroup is an IGroup that does not derive from
            // AbstractGroup.
            base.Merge((AbstractGroup)otherGroup, cancellationToken);
        }

        public override string ToString()
        {
            // Shows only the Id, not the hash used as the display name.
            return $"{nameof(AdHocGroup)}(Id = {Id})";
        }
    }
}
