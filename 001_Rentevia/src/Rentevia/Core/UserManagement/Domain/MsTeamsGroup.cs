/*
 * Represents a group loaded from the key server whose display name is simply its Id. Merging logs
 * the Id and then hands off to the base merge, and the shorter constructor supplies a new empty
 * instance store.
 */
using Rentevia.Core.KeyServer.Json;
using Fenvivia.Common.Logging;
using System.Collections.Generic;
using System.Threading;
namespace Rentevia.Core.UserManagement.Domain
{
	public class MsTeamsGroup : AbstractGroup
	{
		public override string DisplayName => Id;

		public MsTeamsGroup(KeyServerGroup ksGroup, IEncryptionService encryptionService)
			: this(ksGroup, new Dictionary<KeyServerBaseItem, object>(), encryptionService)
		{
		}

		public MsTeamsGroup(KeyServerGroup ksGroup, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
			: base(ksGroup, instanceStore, encryptionService)
		{
		}

		public override void Merge(IGroup otherGroup, CancellationToken cancellationToken)
		{
			Log.RefreshUser.Info("Sync MS Teams group " + Id, null);
			// The cast throws InvalidCastException when the other group does not derive from
			// AbstractGroup.
			base.Merge((AbstractGroup)otherGroup, cancellationToken);
		}

		public override string ToString()
		{
			return "MS Teams group " + Id;
		}
	}
}
