using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common.Logging;

namespace Rentevia.Core.UserManagement
{
	/// <summary>
	/// Regular groups through the key server's group calls; after each change the user is read
	/// again, so its key holders show the server's state.
	/// </summary>
	public partial class UserManagementService
	{
		public IGroup CreateRegularGroup(string name, CancellationToken cancellationToken)
		{
			Log.Core.Info("Create regular group");
			IGroup group = CreateGroup(name, adHocGroupRequired: false, new List<IKeyHolder> { CurrentUser }, cancellationToken);
			RefreshUser(cancellationToken);
			return group;
		}

		public void RenameGroup(IGroup group, string name, CancellationToken cancellationToken)
		{
			KeyServer.UpdateGroup(group.Id, KeyServerObject.Create().Add(KeyServerGroup.NAME_JSON_KEY, name), cancellationToken);
			RefreshUser(cancellationToken);
		}

		/// <summary>
		/// Each new member gets the group key encrypted with its public key, as at creation.
		/// </summary>
		public void AddMemberEmails(List<string> emails, IGroup group, CancellationToken cancellationToken)
		{
			List<IKeyHolder> keyHolders = emails.Select(email => GetKeyHolder(email, cancellationToken)).ToList();
			List<KeyServerMembership> memberships = CreateMemberships(keyHolders, null, group.MembershipKey, adHocGroupRequired: false, null).Values.ToList();
			KeyServer.UpdateGroup(group.Id, KeyServerObject.Create().Add(KeyServerGroup.GROUP_MEMBERS_JSON_KEY, memberships), cancellationToken);
			RefreshUser(cancellationToken);
		}

		public void SetGroupMembershipType(GroupMembership groupMembership, GroupMembershipType type, CancellationToken cancellationToken)
		{
			KeyServer.UpdateGroupMembership(groupMembership.Id, KeyServerObject.Create().Add(KeyServerMembership.TYPE_JSON_KEY, type.ToString()), cancellationToken);
			groupMembership.Type = type.ToString();
		}

		// The key server calls of this generation (IKeyServer) have none that removes a
		// membership or a group.
		public void RemoveMembers(List<GroupMembership> groupMemberships, IGroup group, CancellationToken cancellationToken)
		{
			throw new NotSupportedException("The key server offers no call to remove group members.");
		}

		public void LeaveGroup(IGroup group, CancellationToken cancellationToken)
		{
			throw new NotSupportedException("The key server offers no call to leave a group.");
		}

		public void DeleteGroup(IGroup group, CancellationToken cancellationToken)
		{
			throw new NotSupportedException("The key server offers no call to delete a group.");
		}
	}
}
