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
	/// again, so its key holders show the server's state (a type change and the removals change
	/// the records held here instead).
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
			List<Dictionary<string, object>> memberships = CreateMemberships(keyHolders, null, group.MembershipKey, adHocGroupRequired: false, null).Values.Select(m => m.GetDictionaryRepresentation(false)).ToList();
			KeyServer.UpdateGroup(group.Id, KeyServerObject.Create().Add(KeyServerGroup.GROUP_MEMBERS_JSON_KEY, memberships), cancellationToken);
			RefreshUser(cancellationToken);
		}

		public void SetGroupMembershipType(GroupMembership groupMembership, GroupMembershipType type, CancellationToken cancellationToken)
		{
			KeyServer.UpdateGroupMembership(groupMembership.Id, KeyServerObject.Create().Add(KeyServerMembership.TYPE_JSON_KEY, type.ToString()), cancellationToken);
			groupMembership.Type = type.ToString();
		}

		public void RemoveMembers(List<GroupMembership> groupMemberships, IGroup group, CancellationToken cancellationToken)
		{
			foreach (GroupMembership groupMembership in groupMemberships)
			{
				KeyServer.DeleteGroupMembership(groupMembership.Id, cancellationToken);
				group.RemoveMember(group.Members.Find(m => m.Id == groupMembership.Id));
			}
		}

		public void LeaveGroup(IGroup group, CancellationToken cancellationToken)
		{
			GroupMembership groupMembership = CurrentUser.GroupMemberships.First(m => m.GroupId == group.Id);
			KeyServer.DeleteGroupMembership(groupMembership.Id, cancellationToken);
			CurrentUser.RemoveGroup(group);
		}

		public void DeleteGroup(IGroup group, CancellationToken cancellationToken)
		{
			KeyServer.DeleteGroup(group.Id, cancellationToken);
			CurrentUser.RemoveGroup(group);
		}
	}
}
