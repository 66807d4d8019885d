/*
 * Carries out group commands for the signed-in user: listing, creating and deleting groups, adding
 * and removing members, granting or revoking ownership, leaving and renaming. Execute checks the
 * options in a fixed order and acts on the first one set, so List wins over all others and Add
 * wins over Remove. Each changing action calls the user management service with no cancellation,
 * and any exception becomes a result through ErrorToResult. Groups are found by display name or by
 * index in the regular-group list, whose order matches ListGroupSettings, so an index taken from a
 * listing picks that group.
 */
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Rentevia.UI.WPF.CommandLine
{
    internal class GroupOptionsHandler : AbstractSubOptionsHandler
    {
        /// <summary>
        /// Keeps only memberships in regular groups, in the order of the user's memberships, which
        /// gives the indices used by listing and lookup.
        /// </summary>
        private List<RegularGroup> GetOwnGroups(FileSystem.RenteviaDesktop box)
        {
            return
                box.Core.CurrentUser.GroupMemberships.Where(groupMembership => groupMembership.Group is RegularGroup)
                    .Select(
                        groupMembership =>
                        groupMembership.Group as RegularGroup).ToList();
        }
        
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            var options = subOptions as GroupSubOptions;

            if (options == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            var box = app.Rentevia;

            if (options.List)
            {
                return ListGroupSettings(box, options.ShowUI);
            }
            // Create Grp
            if (options.Add != null)
            {
                // Each name gets its own result, so one failure does not stop the rest, and
                // EvalResults merges them.
                List<ParsingResult> results = new List<ParsingResult>();
                foreach (var groupname in options.Add)
                {
                    try
                    {
                        // This is checked per name inside the try, so a forbidden account yields
                        // one failed result for each name.
                        if (box.Core.CurrentUser.GroupCreationForbidden)
                        {
                            throw new InvalidOperationException("Groups creation forbidden. Upgrade Account to enable this feature.");
                        }

                        box.Core.UserManagementService.CreateRegularGroup(groupname, CancellationToken.None);
                        results.Add(new ParsingResult(OpStatus.OpSucceeded));
                    }
                    catch (Exception e)
                    {
                        results.Add(ErrorToResult(e));
                    }
                }
                return CLHelper.EvalResults(results);
            }
            // Delete gr
            else if (options.Remove != null)
            {
                List<ParsingResult> results = new List<ParsingResult>();
                foreach (var groupname in options.Remove)
                {
                    try
                    {

                        // Names to remove may be display names or indices.
                        IGroup refGrp = GetGroupbyNameOrIndex(box, groupname);

                        box.Core.UserManagementService.DeleteGroup(refGrp, CancellationToken.None);
                        results.Add(new ParsingResult(OpStatus.OpSucceeded));
                    }
                    catch (Exception e)
                    {
                        results.Add(ErrorToResult(e));
                    }
                }
                return CLHelper.EvalResults(results);
            }
            // Add memebers
            else if (options.AddGroupMember != null)
            {
                try
                {
                    IGroup refGrp = GetGroupbyNameOrIndex(box, options.GroupName);

                    // The e-mails go straight to the service and are not checked against existing
                    // members here.
                    var keyHolders = options.AddGroupMember.ToList();
                    if (keyHolders.Count == 0)
                    {
                        throw new InvalidOperationException("errornous arguments list provided with --add-group-members");
                    }
                    box.Core.UserManagementService.AddMemberEmails(keyHolders, refGrp, CancellationToken.None);

                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }
            // Remove members
            else if (options.RemoveGroupMember != null)
            {
                try
                {
                    IGroup refGrp = GetGroupbyNameOrIndex(box, options.GroupName);
                    // Only e-mails found in the group remain, so unknown addresses are skipped
                    // rather than failing.
                    var users = new List<IGroupMember>(GetUsersfromGroupByEmailOrIndex(refGrp, options.RemoveGroupMember, "remove-group-members"));

                    box.Core.UserManagementService.RemoveMembers(users, refGrp, CancellationToken.None);
                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }
            // Grand ownershipo
            else if (options.GrandOwnership != null)
            {
                try
                {
                    IGroup refGrp = GetGroupbyNameOrIndex(box, options.GroupName);

                    var users =
                               new List<IUser>(
                                   GetUsersfromGroupByEmailOrIndex(refGrp, options.GrandOwnership, "remove-group-members"));


                    foreach (var user in users)
                    {
                        // First cannot miss, because each user came from this group's members. If
                        // one update fails, earlier ones stay applied and the error is returned.
                        GroupMembership membership = refGrp.Members.First(it => it.KeyHolderId.Equals(user.Id));
                        box.Core.UserManagementService.SetGroupMembershipType(membership, GroupMembershipType.GroupOwner, CancellationToken.None);
                    }

                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }
            // Revoke ownership
            else if (options.RevokeOwnerShip != null)
            {
                try
                {
                    IGroup refGrp = GetGroupbyNameOrIndex(box, options.GroupName);

                    var users =
                               new List<IUser>(
                                   GetUsersfromGroupByEmailOrIndex(refGrp, options.RevokeOwnerShip, "remove-group-members"));

                    // cannot revoke onw ownership - needs to be done by the last
                    bool revokeFromMe = false;
                    // The current user is taken out of the list and handled after everyone else,
                    // so they still hold ownership while demoting the others.
                    if (users.Contains(box.Core.CurrentUser))
                    {
                        revokeFromMe = true;
                        users.Remove(box.Core.CurrentUser);
                    }



                    foreach (var user in users)
                    {
                        GroupMembership membership = refGrp.Members.First(it => it.KeyHolderId.Equals(user.Id));
                        box.Core.UserManagementService.SetGroupMembershipType(membership, GroupMembershipType.Member, CancellationToken.None);
                    }


                    if (revokeFromMe)
                    {
                        // The own membership is found by the current user's id and set back to
                        // Member last.
                        GroupMembership membership = refGrp.Members.First(it => it.KeyHolderId.Equals(box.Core.CurrentUser.Id));
                        box.Core.UserManagementService.SetGroupMembershipType(membership, GroupMembershipType.Member, CancellationToken.None);
                    }


                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }
            // Call leave grp
            else if (options.LeaveGroup != null)
            {
                try
                {
                    IGroup refGrp = GetGroupbyNameOrIndex(box, options.GroupName);

                    box.Core.UserManagementService.LeaveGroup(refGrp, CancellationToken.None);

                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }
            // Call rename
            else if (options.RenameGroup != null)
            {
                try
                {
                    IGroup refGrp = GetGroupbyNameOrIndex(box, options.GroupName);
                    // RenameGroup holds the new display name, while GroupName selects the group.
                    box.Core.UserManagementService.RenameGroup(refGrp, options.RenameGroup, CancellationToken.None);

                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }


            // Returned when none of the options above was set.
            return new ParsingResult(OpStatus.NotParsed);
        }

        private IEnumerable<IUser> GetUsersfromGroupByEmailOrIndex(IGroup group, IList<string> memberEmails, string errorLabel = null)
        {
            // An empty list throws. With errorLabel "remove-group-members" the message reads
            // "errornous arguments list provided with --remove-group-members".
            if (memberEmails.Count == 0)
            {
                throw new InvalidOperationException(string.Format("errornous arguments list provided{0}",
                                                                  errorLabel != null ? " with --" + errorLabel : ""));
            }

            var result = new List<IUser>();
            foreach (string user in memberEmails)
            {
                // Matching is by e-mail only, ignoring case and surrounding spaces. The member
                // list is rebuilt for each entry, and entries with no match are left out without
                // an error.
                var selectedUser =GetUsersFromGroup(group).FirstOrDefault(it => user.Trim().ToLower().Equals(it.Email.Trim().ToLower()));

                if (selectedUser != null)
                {
                    result.Add(selectedUser);
                }
            }

            return result; ;
        }

        private List<IUser> GetUsersFromGroup(IGroup grp)
        {
            // Keeps members whose key holder is a user and drops other kinds of key holders.
            return
                grp.Members.Where(member => member.KeyHolder is IUser)
                           .Select(member => member.KeyHolder as IUser).ToList();
        }
        
        private IGroup GetGroupbyNameOrIndex(FileSystem.RenteviaDesktop box, string name)
        {
            // The name match comes first, trimmed and case-insensitive, so a group actually named
            // "2" wins over the group at index 2.
            var group =
                box.Core.CurrentUser.GroupMemberships.FirstOrDefault(it=>it.Group is RegularGroup && it.Group.DisplayName.Trim().ToLower().Equals(name.Trim().ToLower()));

            if (group == null)
            {
                try
                {
                    // Any failure here, whether a non-number or an index outside the list, ends in
                    // GroupNotFoundException. With two regular groups, "1" gives the second group
                    // and "5" gives the exception.
                    int index = Int32.Parse(name);
                    return this.GetOwnGroups(box)[index];
                }
                catch
                {
                    throw new GroupNotFoundException();
                }
            }
            else
            {
                return group.Group;
            }
        }

        private ParsingResult ListGroupSettings(FileSystem.RenteviaDesktop box, bool showUI)
        {
            StringBuilder strBuilder = new StringBuilder();


            strBuilder.AppendLine("##### Group Settings ####");

            var groups = GetOwnGroups(box);
            for (int i = 0; i < groups.Count; i++)
            {
                // Group lines carry index i, the same index GetGroupbyNameOrIndex accepts.
                strBuilder.AppendLine(CLHelper.IndexToString(groups[i].DisplayName, i));

                for (int j = 0; j < GetUsersFromGroup(groups[i]).Count; j++)
                {
                    var user = GetUsersFromGroup(groups[i]).ElementAt(j);

                    // Member lines are indented with a tab and read like "First Last (mail)Owner"
                    // for owners, with nothing after the parenthesis for others. The cast throws
                    // if a group is not an AbstractGroup.
                    strBuilder.AppendLine("\t" + CLHelper.IndexToString(String.Format("{0} {1} ({2}){3}",
                                                                        user.Firstname,
                                                                        user.Lastname,
                                                                        user.Email,
                                                                        ((AbstractGroup)groups[i]).IsMemberOwner(user) ? "Owner" : ""), j));

               
                }
            }
            strBuilder.AppendLine("#########################");

            // The whole listing travels back as the result text.
            return new ParsingResult(OpStatus.OpSucceeded, strBuilder.ToString());
        }
    }
}
