/*
 * Implements the "group" command-line command: the constructor maps each option onto fields of
 * CommandOptions, and RunCommand reads the parsed GroupOptions and performs the requested group
 * operations through the core's UserManagementService. Groups are resolved either by display name
 * or by their position in the current user's list of regular groups, which is the same numbering
 * that --list prints. Listing, --add, --remove and --add-group-members return at once, while the
 * remaining actions are checked in sequence, so several of them can run in one call. Every action
 * catches its own exceptions, sets ExitCode to OPERATION_FORBIDDEN and logs the message instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using static Rentevia.UI.WPF.Messaging.Signals;
using Fenvivia.Common.Helpers;
using Rentevia.Desktop;
using Rentevia.FileSystem;
using Point = System.Drawing.Point;

namespace Rentevia.UI.WPF.CommandLine.Commands.SessionCommands
{
    /// <summary>
    /// Command to change all stuff related to groups
    /// </summary>
    public class GroupSettingsCommand : ListableSettingsCommand<GroupOptions>, ISessionCommand, ILoggableCommand
    {
        /// <summary>
        /// Registers the command name and its options; each handler only stores the parsed value in
        /// CommandOptions, and RunCommand acts on it later.
        /// </summary>
        public GroupSettingsCommand()
        {

            IsCommand("group", "For changes of group related settings");
            RequiresSubLevelArguments();

            HasOption<string>("a|add=", "To add a new group. Usage: --add {NEW_GROUP_NAME}", s =>
            {
                CommandOptions.AddGroup = s;
            });

            HasOption<string>("r|remove=", "To remove an existing group. Usage: --remove {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.RemoveGroup = s;
            });

            HasOption<string>("g|group=", "The group {GROUP_NAME_OR_ID} used for some group related options. (Group ID can be found out via --list)", s =>
            {
                CommandOptions.GroupName = s;
            });

            // Repeatable option: each occurrence appends one entry, so "--add-group-members a@x
            // --add-group-members b@y" yields two addresses that are sent together in one
            // AddMemberEmails call.
            HasOption<string>("add-group-members=", "To add members to a group. Usage: --add-group-members {EMAIL} [--add-group-members {EMAIL_N} ...] --group {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.AddGroupMember.Add(s);
            });

            HasOption<string>("remove-group-members=", "To remove members from a group. Group member can be an email or an index. (printed by --list) Usage: --remove-group-members {EMAIL_OR_INDEX} [--remove-group-members {EMAIL_OR_INDEX_N} ...] --group {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.RemoveGroupMember.Add(s);
            });

            // Each occurrence adds one address to GrantOwnership; the list is matched against the
            // group's users by e-mail in RunCommand.
            HasOption<string>("grant-ownership=", "To grant ownership to members of a group. Group member can be an email or an index. (printed by --list) Usage: --grand-ownership {EMAIL_OR_INDEX} [--grand-ownership {EMAIL_OR_INDEX_N} ...] --group {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.GrantOwnership.Add(s);
            });

            HasOption<string>("revoke-ownership=", "To revoke ownership of members of a group. Group member can be an email or an index. (printed by --list) Usage: --revoke-ownership {EMAIL_OR_INDEX} [--revoke-ownership {EMAIL_OR_INDEX_N} ...] --group {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.RevokeOwnerShip.Add(s);
            });

            HasOption<string>("rename-group=", "To rename a group. Usage: --rename-group {NEW_GROUP_NAME} --group {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.RenameGroup = s;
            });

            // Unlike the member, ownership and rename options, this one names the group itself and
            // needs no --group.
            HasOption<string>("leave-group=", "To leave a group. Usage: --leave-group {GROUP_NAME_OR_INDEX}", s =>
            {
                CommandOptions.LeaveGroup = s;
            });
        }

        /// <summary>
        /// Options are checked in a fixed priority. --list, --add, --remove and --add-group-members
        /// each end the run after handling, so --add combined with --rename-group only creates the
        /// group. The blocks from --remove-group-members onward have no return, so all of them that
        /// are set run in turn.
        /// </summary>
        public override void RunCommand(string[] remainingArguments, GroupOptions options)
        {
            var box = BCApp.ServicesHolder.Core;

            if (options.List)
            {
                ListGroupSettings(box);
                return;
            }

            if (options.AddGroup != null)
            {
                try
                {
                    // The policy check throws inside the try, so a forbidden account reaches the
                    // same catch, exit code and log as a failed service call.
                    if (box.CurrentUser.HasPolicy(PolicyKey.GroupsCreateForbidden))
                    { 
                        throw new InvalidOperationException("Groups creation forbidden. Upgrade Account to enable this feature.");
                    }

                    // Written without a newline; the success WriteLine after the progress scope
                    // finishes the line.
                    Console.Write($"Creating group \"{options.AddGroup}\"");

                    // The using scope disposes the progress object before the success message is
                    // written.
                    using (new IndeterminateDisposableProgress(Console))
                    {
                        box.UserManagementService.CreateRegularGroup(options.AddGroup, CancellationTokenSource.Token);
                    }
                    Console.WriteLine($"Group \"{options.AddGroup}\" successfuly created.");

                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Group creation failed. {e.Message}");
                }
                return;
            }

            if (options.RemoveGroup != null)
            {
                try
                {
                    // An unknown name or index throws GroupNotFoundException here, before any
                    // deletion is attempted.
                    var group = GetGroupbyNameOrIndex(box, options.RemoveGroup);
                    Console.Write($"Removing group \"{ group.DisplayName }\"");

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        box.UserManagementService.DeleteGroup(group, CancellationTokenSource.Token);
                    }
                    Console.WriteLine($"Successfully removed group \"{ group.DisplayName }\".");
                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Removing group failed. {e.Message}");
                }
                return;
            }

            if (options.AddGroupMember.Any())
            {
                try
                {
                    // Member-level actions need --group. CheckGroupOption throws when it is
                    // missing, and this catch then reports the failure.
                    CheckGroupOption();
                    var regularGroup = GetGroupbyNameOrIndex(box, options.GroupName);

                    Console.Write($"Adding \"{String.Join(", ", options.AddGroupMember)}\" to group \"{regularGroup.DisplayName}\"");

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        box.UserManagementService.AddMemberEmails(options.AddGroupMember.ToList(), regularGroup, CancellationTokenSource.Token);
                    }
                    Console.WriteLine($"Successfully added \"{String.Join(", ", options.AddGroupMember)}\" to group \"{regularGroup.DisplayName}\".");
                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError($"Adding group member failed: {e.Message}");
                }
                return;
            }

            if (options.RemoveGroupMember.Any())
            {
                try
                {
                    CheckGroupOption();
                    var regularGroup = GetGroupbyNameOrIndex(box, options.GroupName);

                    Console.Write($"Removing \"{String.Join(", ", options.RemoveGroupMember)}\" from group \"{regularGroup.DisplayName}\"");

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        // Entries are matched by e-mail only. An address without a matching
                        // membership throws UserNotFoundException before RemoveMembers is called,
                        // so nothing is removed unless every address is found.
                        var groupMembership = new List<GroupMembership>(GetGroupMembershipsFromGroupByEmailOrIndex(box, regularGroup, options.RemoveGroupMember));
                        box.UserManagementService.RemoveMembers(groupMembership, regularGroup, CancellationTokenSource.Token);
                    }
                    Console.WriteLine($"Successfully removed \"{String.Join(", ", options.RemoveGroupMember)}\" from group \"{regularGroup.DisplayName}\".");
                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Removing group member failed: {e.Message}");
                }
            }

            if (options.GrantOwnership.Any())
            {
                try
                {
                    CheckGroupOption();
                    var regularGroup = GetGroupbyNameOrIndex(box, options.GroupName);

                    Console.Write($"Granting \"{String.Join(", ", options.GrantOwnership)}\" ownership of group \"{ regularGroup.DisplayName }\"");

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        // Addresses not found among the group's users are dropped without an
                        // error, unlike removal, which throws.
                        var users = new List<IUser>(GetUsersfromGroupByEmailOrIndex(box, regularGroup, options.GrantOwnership));
                        foreach (var user in users)
                        {
                            // First throws InvalidOperationException when group.Members has no
                            // entry for the user, and the catch reports it. Memberships updated
                            // earlier in the loop stay changed.
                            var gm = regularGroup.Members.First(it => it.KeyHolderId.Equals(user.Id));
                            box.UserManagementService.SetGroupMembershipType(gm, GroupMembershipType.OWNER, CancellationTokenSource.Token);
                        }
                    }
                    Console.WriteLine($"Successfully granted \"{ String.Join(", ", options.GrantOwnership) }\" ownership of group \"{ regularGroup.DisplayName }\".");
                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Granting ownership failed: {e.Message}");
                }
            }

            if (options.RevokeOwnerShip.Any())
            {
                try
                {
                    CheckGroupOption();
                    var group = GetGroupbyNameOrIndex(box, options.GroupName);

                    Console.Write($"Revoking ownership from \"{String.Join(", ", options.RevokeOwnerShip)}\"of group \"{ group.DisplayName }\"");

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        var users = new List<IUser>(GetUsersfromGroupByEmailOrIndex(box, group, options.RevokeOwnerShip));
                        // The current user is taken out of the list and demoted last, so every
                        // other membership is changed while the current user's own membership
                        // still has OWNER type.
                        var foundCurrentUser = false;

                        if (users.Contains(box.CurrentUser))
                        {
                            foundCurrentUser = true;
                            users.Remove(box.CurrentUser);
                        }

                        foreach (var user in users)
                        {
                            var gm = group.Members.First(it => it.KeyHolderId.Equals(user.Id));
                            box.UserManagementService.SetGroupMembershipType(gm, GroupMembershipType.MEMBER, CancellationTokenSource.Token);
                        }

                        if (foundCurrentUser)
                        {
                            // Looks the current user's membership up directly by its Id, because
                            // that user was removed from the users list above.
                            var gm = group.Members.First(it => it.KeyHolderId.Equals(box.CurrentUser.Id));
                            box.UserManagementService.SetGroupMembershipType(gm, GroupMembershipType.MEMBER, CancellationTokenSource.Token);
                        }
                    }
                    Console.WriteLine($"Successfully revoked ownership from \"{String.Join(", ", options.RevokeOwnerShip)}\"of group \"{ group.DisplayName }\".");
                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Revoking ownership failed: {e.Message}");
                }
            }

            if (options.LeaveGroup != null)
            {
                try
                {
                    // Resolves the group from the --leave-group value itself, not from --group.
                    var group = GetGroupbyNameOrIndex(box, options.LeaveGroup);

                    Console.Write($"Leavin group \"{ group.DisplayName }\"");

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        box.UserManagementService.LeaveGroup(group, CancellationTokenSource.Token);
                    }
                    Console.WriteLine($"Successfully left group \"{ group.DisplayName }\".");
                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Leaving group failed: {e.Message}");
                }
            }

            if (options.RenameGroup != null)
            {
                try
                {
                    CheckGroupOption();
                    var group = GetGroupbyNameOrIndex(box, options.GroupName);

                    Console.Write($"Renaming group \"{group.DisplayName}\" to \"{options.RenameGroup}\"");

                    // The old name is captured before the call, so the success message shows it
                    // even if RenameGroup updates group.DisplayName.
                    var groupName = group.DisplayName;

                    using (new IndeterminateDisposableProgress(Console))
                    {
                        box.UserManagementService.RenameGroup(group, options.RenameGroup, CancellationTokenSource.Token);
                    }

                    Console.WriteLine($"Successfully renamed group \"{groupName}\" to \"{options.RenameGroup}\"");

                }
                catch (Exception e)
                {
                    ExitCode = ExitCode.OPERATION_FORBIDDEN;
                    LogCLIError(e, $"Renaming group failed: {e.Message}");
                }
            }
        }

        /// <summary>
        /// Warns and throws GroupNotFoundException when --group is empty or whitespace; callers
        /// rely on the throw to stop the action inside their try.
        /// </summary>
        private void CheckGroupOption()
        {
            if (String.IsNullOrWhiteSpace(CommandOptions.GroupName))
            {
                LogCLIWarn("Selected option requires option --group GROUP_NAME_OR_INDEX!");
                throw new GroupNotFoundException();
            }
        }

        /// <summary>
        /// Returns the current user's regular groups in GroupMemberships order. Both the --list
        /// numbering and the index lookup in GetGroupbyNameOrIndex use this order, so an index
        /// printed by --list selects the same group.
        /// </summary>
        private List<RegularGroup> GetOwnGroups(RenteviaCore box)
        {
            return box.CurrentUser.GroupMemberships.
           Where(groupMembership => groupMembership.Group is RegularGroup).
           Select(groupMembership => groupMembership.Group as RegularGroup).ToList();

        }

        private IEnumerable<GroupMembership> GetGroupMembershipsFromGroupByEmailOrIndex(RenteviaCore box, IGroup group, IList<string> memberEmails)
        {
            var list = new List<GroupMembership>();

            // Only user key holders are kept, so the cast to IUser in the match below always
            // succeeds.
            var groupMemberships = GetGroupMembersFromGroup(box, group).Where(it => it.KeyHolder is IUser).ToList();

            foreach (var email in memberEmails)
            {
                var matchingMembership = groupMemberships.FirstOrDefault(it => email.Trim().Equals(((IUser)it.KeyHolder).Email.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (matchingMembership == null)
                {
                    throw new UserNotFoundException();
                }

                list.Add(matchingMembership);
            }

            return list;
        }

        /// <summary>
        /// Reloads each membership whose KeyHolder is null through GetGroupMembership, running the
        /// callback through ForeachChunked. Results go into a ConcurrentBag because the callbacks
        /// may add concurrently, and the returned order is not tied to the order of group.Members.
        /// </summary>
        private List<GroupMembership> GetGroupMembersFromGroup(RenteviaCore box, IGroup group)
        {
            var bag = new System.Collections.Concurrent.ConcurrentBag<GroupMembership>();
            Fenvivia.Common.Threading.Parallel.ForeachChunked(group.Members, 4, membership =>
            {
                if (membership.KeyHolder == null)
                {
                    var freshWithKeyholder = box.UserManagementService.GetGroupMembership(membership.Id, CancellationTokenSource.Token);
                    bag.Add(freshWithKeyholder);
                }
            });

            return bag.ToList();
        }

        /// <summary>
        /// Uses the same trimmed, case-insensitive e-mail match but returns users and skips
        /// unmatched addresses instead of throwing. An empty result makes the ownership loops do
        /// nothing while the success line is still printed.
        /// </summary>
        private IEnumerable<IUser> GetUsersfromGroupByEmailOrIndex(RenteviaCore box, IGroup group, IList<string> memberEmails)
        {
            var list = new List<IUser>();

            var users = GetUsersFromGroup(box, group);
            foreach (var user in memberEmails)
            {
                var matchingUser = users.FirstOrDefault(it => user.Trim().Equals(it.Email.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (matchingUser != null)
                {
                    list.Add(matchingUser);
                }
            }

            return list;
        }

        /// <summary>
        /// Keeps only memberships whose key holder is a user and returns those users, in the
        /// unordered sequence from GetGroupMembersFromGroup.
        /// </summary>
        private List<IUser> GetUsersFromGroup(RenteviaCore box, IGroup group)
        {
            return GetGroupMembersFromGroup(box, group).Where(it => it.KeyHolder is IUser).Select(it => it.KeyHolder).Cast<IUser>().ToList();
        }

        /// <summary>
        /// Looks for a regular group whose trimmed, lower-cased display name equals the argument,
        /// and parses the argument as an index into GetOwnGroups only if no name matches. With
        /// groups "Team" (0) and "Sales" (1), "sales " finds Sales by name and "1" finds it by
        /// index, but a group actually named "1" would win over index 1.
        /// </summary>
        private IGroup GetGroupbyNameOrIndex(RenteviaCore box, string name)
        {
            var groupMembership = box.CurrentUser.GroupMemberships.
                FirstOrDefault(it => it.Group is RegularGroup && it.Group.DisplayName.Trim().ToLower().Equals(name.Trim().ToLower()));

            if (groupMembership == null)
            {
                // A parse failure, a negative index or one past the end all throw here and become
                // a warning plus GroupNotFoundException.
                try
                {
                    var index = Int32.Parse(name);
                    return GetOwnGroups(box).ElementAt(index);
                }
                catch
                {
                    LogCLIWarn($"\nCannot find group \"{name}\"!");
                    throw new GroupNotFoundException();
                }
            }

            return groupMembership.Group;
        }

        /// <summary>
        /// Prints each own group as a separator "Name - i", where i is the index accepted by
        /// --group. Under it comes one row per user with name, e-mail, an "Owner" mark from
        /// IsMemberOwner and the row number j.
        /// </summary>
        private void ListGroupSettings(RenteviaCore box)
        {
            // Column format: the first column is left-aligned in 70 characters and the second is
            // right-aligned in 3.
            var o = new ListBuilder("Group Settings", "{0,-70} {1,3}");
            var groups = GetOwnGroups(box);

            for (var i = 0; i < groups.Count; i++)
            {
                var group = groups[i];
                o.AddSeparator($"{group.DisplayName} - {i}");

                var users = GetUsersFromGroup(box, group);
                for (var j = 0; j < users.Count;  j++)
                {
                    var user = users[j];

                    o.Add($"{user.Firstname} {user.Lastname} ({user.Email}) {(group.IsMemberOwner(user) ? "Owner" : "")}", $" - {j}");
                }
            }

            Console.WriteLine(o.Evaluate());
        }
    }
}
