/*
 * Backs the group settings screen. It keeps a list of view models for the current user's regular
 * groups and tracks one selected group. Its commands create, rename, delete or leave groups, and
 * add, remove, promote or demote members through UserManagementService. Each command runs its
 * service call through an async dialog wrapper that reports failure or success text. Choosing a
 * group cancels the previous member load and starts a new one with a fresh token source.
 * IsDialogEnabled gates each dialog on account type, policy, ownership, member load state and
 * selection count.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.ViewModels
{
    public class GroupSettingsViewModel : UserInvitableBaseViewModelWithDialogs<GroupDialog>
    {
        /// <summary>
        /// Recomputed on each user change: true for free or personal accounts.
        /// </summary>
        private bool _isUpgradePossible;
        /// <summary>
        /// Token source for the selected group's member load. It is replaced on each selection
        /// change and cancelled on navigating away and on Back; it is never reset to null.
        /// </summary>
        private CancellationTokenSource _keyHolderLoadingCancellationTokenSource;
        private RegularGroupViewModel _selectedGroup;

        public GroupSettingsViewModel()
        {
            // String commands receive the dialog's input text (a group name, a new name or a
            // member address), which each handler trims.
            CreateGroupCommand = CreateRelayCommand<string>(CreateGroup);
            DeleteSelectedGroupCommand = CreateRelayCommand(DeleteSelectedGroup);
            RenameSelectedGroupCommand = CreateRelayCommand<string>(RenameSelectedGroup);
            LeaveSelectedGroupCommand = CreateRelayCommand(LeaveSelectedGroup);
            RemoveSelectedMembersFromSelectedGroupCommand = CreateRelayCommand(RemoveSelectedMembersFromSelectedGroup);
            AddMemberToSelectedGroupCommand = CreateRelayCommand<string>(AddMemberToSelectedGroup);
            GrantOwnershipOfSelectedGroupToSelectedMembersCommand = CreateRelayCommand(GrantOwnershipOfSelectedGroupToSelectedMembers);
            RevokeOwnershipOfSelectedGroupToSelectedMembersCommand = CreateRelayCommand(RevokeOwnershipOfSelectedGroupToSelectedMembers);
            UpgradeCommand = CreateRelayCommand(Upgrade);

            Groups = new ObservableCollection<RegularGroupViewModel>();
            // In design mode, Groups and the backing field are filled from DesignData directly, so
            // no selection handler is hooked and no service is called.
            if (DesignData.IsInDesignMode)
            {
                Groups.Add(DesignData.ManagementGroup);
                Groups.Add(DesignData.DevelopmentGroup);
                _selectedGroup = DesignData.DevelopmentGroup;
            }
            else
            {
                // Set raises PropertyChanged only when the value actually changes, so reselecting
                // the same group does not reload its members.
                PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == GetPropertyName(() => SelectedGroup)) OnSelectedGroupChanged();
                };
            }
        }

        public ObservableCollection<RegularGroupViewModel> Groups { get; private set; }

        public RegularGroupViewModel SelectedGroup
        {
            get { return _selectedGroup; }
            set { Set(() => SelectedGroup, ref _selectedGroup, value); }
        }

        public bool IsUpgradePossible
        {
            get { return _isUpgradePossible; }
            set { Set(() => IsUpgradePossible, ref _isUpgradePossible, value); }
        }

        private async void CreateGroup(string groupName)
        {
            groupName = groupName.TrimIfNotNull();
            // The success text is formatted from the trimmed name before the call runs.
            var group = await AsyncDialogFunc<IGroup>.Run(this, token => UserManagementService.CreateRegularGroup(groupName, token), SecStrings.MSG_NewGroupCouldNotBeCreated, string.Format(SecStrings.MSG_SuccessfullyCreatedNewGroupX, groupName));
            if (group != null)
            {
                var groupId = group.Id;
                // SingleOrDefault gives null, clearing the selection, when Groups does not yet
                // hold the new Id, and throws if two view models share it.
                SelectedGroup = Groups.SingleOrDefault(groupViewModel => Equals(groupViewModel.ModelId, groupId));
            }
        }

        private async void DeleteSelectedGroup()
        {
            // The name is captured first because the success handler replaces SelectedGroup before
            // the message is built.
            var groupName = SelectedGroup.DisplayName;
            await new AsyncDialogAction(this, token => UserManagementService.DeleteGroup((IGroup)SelectedGroup.Model, SharedCancellationTokenSource.Token), SecStrings.DESC_DeletingGroupXFailed)
            {
                SuccessHandler = () =>
                {
                    // After deletion the selection moves to the first entry of Groups, or to null
                    // when it is empty.
                    SelectedGroup = Groups.Any() ? Groups.First() : null;
                    DefaultSuccessHandler(string.Format(SecStrings.MSG_SuccessfullyDeletedGroupX, groupName));
                }
            }.Run();
        }

        private async void RenameSelectedGroup(string newName)
        {
            newName = newName.TrimIfNotNull();
            // The old name is read before the call so the success message can show both the old
            // and new names.
            var oldName = SelectedGroup.DisplayName;
            await AsyncDialogAction.Run(this, token => UserManagementService.RenameGroup((IGroup)SelectedGroup.Model, newName, token), SecStrings.MSG_FiledToRenameGroup, string.Format(SecStrings.MSG_SuccessfullyRenamedXToX, oldName, newName));
        }

        private async void AddMemberToSelectedGroup(string newMemberName)
        {
            newMemberName = newMemberName.TrimIfNotNull();
            // The single trimmed address is wrapped in a one-element list.
            await new AsyncDialogAction(this, token => UserManagementService.AddMemberEmails(new List<string> { newMemberName }, (IGroup)SelectedGroup.Model, SharedCancellationTokenSource.Token))
            {
                SuccessHandler = () =>
                {
                    // On success, the group's members are resynchronised before the message is
                    // shown.
                    SelectedGroup.Synchronize(UserManagementService, SharedCancellationTokenSource.Token);
                    DefaultSuccessHandler(string.Format(SecStrings.MSG_SuccessfullyAddedUserXToGroupX, newMemberName, SelectedGroup.DisplayName));
                },
                ExceptionHandler = exception =>
                {
                    // An unknown address is not shown as an error. The pending state is closed
                    // with null success arguments, the address is kept in EmailToInvite, and the
                    // invite dialog opens instead.
                    if (exception is KeyHolderNotFoundException)
                    {
                        DefaultSuccessHandler((SuccessEventArgs)null);
                        EmailToInvite = newMemberName;
                        ShowDialog(GroupDialog.InviteUser);
                    }
                    else
                        DefaultExceptionHandler(SecStrings.MSG_MemberCouldNotBeAdded, exception);
                }
            }.Run();
        }

        private async void LeaveSelectedGroup()
        {
            var groupName = SelectedGroup.DisplayName;
            await new AsyncDialogAction(this, token => UserManagementService.LeaveGroup((IGroup)SelectedGroup.Model, SharedCancellationTokenSource.Token), string.Format(SecStrings.MSG_LeavingGroupXFailed_COLON, SelectedGroup.DisplayName))
            {
                SuccessHandler = () =>
                {
                    // As with delete, the selection falls back to the first group or to null.
                    SelectedGroup = Groups.Any() ? Groups.First() : null;
                    DefaultSuccessHandler(string.Format(SecStrings.MSG_SuccessfullyLeftGroupX, groupName));
                }
            }.Run();
        }

        private async void RemoveSelectedMembersFromSelectedGroup()
        {
            // The display string is read before the await so it matches the selection the user
            // confirmed.
            var groupMembersToRemoveDisplayString = SelectedGroup.SelectedGroupMembersDisplayString;
            await SelectedGroup.WaitForAllMembersLoaded();
            // ToList takes a fixed snapshot of the selected memberships, so selection changes
            // during the service call do not alter the request.
            var groupMembersToRemove = SelectedGroup.SelectedGroupMembers.Select(s => s.Model).ToList();
            await AsyncDialogAction.Run(this, token => UserManagementService.RemoveMembers(groupMembersToRemove, (IGroup)SelectedGroup.Model, token), SecStrings.MSG_RemovingUserFromGoupFailed, string.Format(SecStrings.MSG_SuccessfullyRemovedXFromX, groupMembersToRemoveDisplayString, SelectedGroup.DisplayName));
        }

        private async void RevokeOwnershipOfSelectedGroupToSelectedMembers()
        {
            // Waits for loading so the selected member's model is present. The membership type is
            // then set back to MEMBER.
            await SelectedGroup.WaitForAllMembersLoaded();
            var groupMemberName = SelectedGroup.SelectedGroupMembers.First().DisplayName;
            var groupMembership = SelectedGroup.SelectedGroupMembers.First().Model; //<- first one is intentionally, there should always be only one element
            await AsyncDialogAction.Run(this, token => UserManagementService.SetGroupMembershipType(groupMembership, GroupMembershipType.MEMBER, token), SecStrings.MSG_RevokingXAsOwnerOfXFailed, string.Format(SecStrings.MSG_SuccessfullyRevokedXAsOwnerOfX, groupMemberName, SelectedGroup.DisplayName));
        }

        private async void GrantOwnershipOfSelectedGroupToSelectedMembers()
        {
            // Same flow as revoking, but the membership type becomes OWNER.
            await SelectedGroup.WaitForAllMembersLoaded();
            var groupMemberName = SelectedGroup.SelectedGroupMembers.First().DisplayName;
            var groupMembership = SelectedGroup.SelectedGroupMembers.First().Model; //<- first one is intentionally, there should always be only one element
            await AsyncDialogAction.Run(this, token => UserManagementService.SetGroupMembershipType(groupMembership, GroupMembershipType.OWNER, token), SecStrings.MSG_RevokingXAsOwnerOfXFailed, string.Format(SecStrings.MSG_SuccessfullyMadeXOwnerOfX, groupMemberName, SelectedGroup.DisplayName));
        }

        private void Upgrade()
        {
            // Hands the upgrade address to Launcher, then closes any open dialogs.
            Launcher.LaunchWebsite(Internals.Url_UpgradeToEnableGroups);
            CloseDialogs();
        }

        protected override void ShowDialog(GroupDialog dialog)
        {
            // A create request is redirected to a licence restriction dialog. The free check runs
            // first, so an account flagged as both free and personal sees the free dialog. The
            // redirected dialogs pass back through this override straight to the base.
            if (dialog == GroupDialog.CreateGroup)
            {
                if (CurrentUser.HasFreeAccount)
                {
                    ShowDialog(GroupDialog.GroupCreationRestrictedByLicenseFree);
                    return;
                }

                if (CurrentUser.HasPersonalAccount)
                {
                    ShowDialog(GroupDialog.GroupCreationRestrictedByLicensePersonal);
                    return;
                }
            }

            base.ShowDialog(dialog);
        }

        protected override bool IsDialogEnabled(GroupDialog dialogToShow)
        {
            // Rules are checked in order, and the first one that decides returns.
            if (DesignData.IsInDesignMode) return true;
            if (CurrentUser == null) return false;

            // Creating needs only a current user. It is blocked just for business or admin
            // accounts that carry the create-forbidden policy.
            if (dialogToShow == GroupDialog.CreateGroup)
            {
                if (CurrentUser.HasBusinessAccount || CurrentUser.HasAdminAccount)
                {
                    if (CurrentUser.HasPolicy(PolicyKey.GroupsCreateForbidden))
                        return false;
                }

                return true;
            }

            // Every dialog other than create needs a selected group.
            if (SelectedGroup == null) return false;

            // Leaving needs no ownership, only the absence of the leave-forbidden policy and a
            // finished member load.
            if (dialogToShow == GroupDialog.LeaveGroup)
            {
                if (CurrentUser.HasPolicy(PolicyKey.GroupsLeaveForbidden))
                    return false;

                if (!SelectedGroup.IsMembersLoaded()) return false;

                return base.IsDialogEnabled(dialogToShow);
            }

            //show invite user only if member loading finished, to avoid double click
            if (!SelectedGroup.IsOwner || SelectedGroup.SelectedGroupMembers.Any(groupMember => groupMember.IsLoadingFailed)) return false;

            // Adding a member is also blocked while any member, selected or not, is still loading.
            if (dialogToShow == GroupDialog.AddMemberToGroup)
            {
                if (SelectedGroup.GroupMembers.Any(groupMember => groupMember.IsLoading)) return false;
            }

            // All remaining dialogs need the member load to be finished.
            if (!SelectedGroup.IsMembersLoaded()) return false;

            if (dialogToShow == GroupDialog.RemoveMember)
            {
                // Removal needs at least one selected member. The current user is matched by key
                // holder Id against the selected members.
                if (!SelectedGroup.SelectedGroupMembers.Any()) return false;

                if (SelectedGroup.GetSelectedGroupMembersAsKeyHolders().Any(gm => gm.Id == CurrentUser.Id)) //cannot remove yourself
                    return false;
            }

            // Ownership changes act on exactly one selected member. Granting requires that member
            // not to be an owner yet. Revoking requires it to be an owner and another member to be
            // an owner too. Example: with owners A and B and A selected, revoke is allowed; with A
            // as the sole owner, it is refused.
            if (dialogToShow == GroupDialog.GrantOwnership || dialogToShow == GroupDialog.RevokeOwnership)
            {
                if (SelectedGroup.SelectedGroupMembers.Count != 1) return false;

                if (dialogToShow == GroupDialog.GrantOwnership)
                {
                    if (SelectedGroup.SelectedGroupMembers.Any(groupMember => groupMember.IsOwner)) return false;
                }

                if (dialogToShow == GroupDialog.RevokeOwnership)
                {
                    if (!SelectedGroup.SelectedGroupMembers.All(groupMember => groupMember.IsOwner)) return false;
                    if (!SelectedGroup.GroupMembers.Where(groupMember => !SelectedGroup.SelectedGroupMembers.Contains(groupMember)).ToList().Any(groupMember => groupMember.IsOwner)) return false;
                }
            }

            // Dialogs that pass every rule above still defer to the base check.
            return base.IsDialogEnabled(dialogToShow);
        }

        public bool IsMemberInSelectedGroup(string memberEmail)
        {
            // With no selection, or while members are still loading, the answer is true, so an
            // unknown state counts as already a member.
            if (SelectedGroup == null) return true;
            if (SelectedGroup.GroupMembers.Any(groupMember => groupMember.IsLoading)) return true;

            // Otherwise the address is compared to each member's KeyHolderEmail with Equals, an
            // exact match.
            return SelectedGroup.GroupMembers.Any(groupMember => Equals(groupMember.KeyHolderEmail, memberEmail));
        }

        public bool IsGroupNameAlreadyExisting(string groupName)
        {
            // string.Equals is ordinal and case-sensitive, so a name differing only in case or
            // spacing is not found.
            return Groups.Any(group => group.DisplayName.Equals(groupName));
        }

        private void OnSelectedGroupChanged()
        {
            // A null selection returns before any cancellation or reload.
            if (SelectedGroup == null) return;

            SelectedGroup.SelectedGroupMembers.Clear(); //clear, or disable eventually selected group members from last selected group

            // The previous load is cancelled before the new source is created, so a load for an
            // earlier group does not keep running alongside the new one.
            if (_keyHolderLoadingCancellationTokenSource != null) _keyHolderLoadingCancellationTokenSource.Cancel();
            _keyHolderLoadingCancellationTokenSource = new CancellationTokenSource();
            SelectedGroup.Synchronize(UserManagementService, _keyHolderLoadingCancellationTokenSource.Token);
        }

        protected override void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            // An invalidated user context is ignored entirely, including the group reload.
            if (context.Invalidated) return;

            base.OnCurrentUserChanged(sender, context);
            LoadGroups();
            // Called directly rather than through the setter, so the current group's members are
            // resynchronised even when the selection itself is unchanged.
            OnSelectedGroupChanged();

            IsUpgradePossible = CurrentUser.HasFreeAccount || CurrentUser.HasPersonalAccount;
        }

        public void LoadGroups()
        {
            // Only RegularGroup key holders of the current user become entries.
            var groups = CurrentUser.KeyHolders.OfType<RegularGroup>().ToList();
            // Groups is updated in place rather than replaced, so the bound ObservableCollection
            // instance stays the same. View models match models by ModelId and Id, and a model
            // with no match gets a new view model tied to CurrentUser.
            Groups.Synchronize(groups.ToImmutableArray(), (viewModel, model) => viewModel.ModelId.Equals(model.Id), model => new RegularGroupViewModel(model, CurrentUser));
        }

        public override void OnNavigatedTo(SecNavigationEventArgs args)
        {
            base.OnNavigatedTo(args);
            // Selects the first group on arrival. Because Set fires only on change, returning with
            // the same first group already selected does not restart its load.
            if (Groups.Any()) SelectedGroup = Groups.First();
        }

        public override void OnNavigatedFrom()
        {
            base.OnNavigatedFrom();
            // The source is cancelled but kept, so a later selection or Back cancels it again.
            if (_keyHolderLoadingCancellationTokenSource != null) _keyHolderLoadingCancellationTokenSource.Cancel();
        }

        public override bool Back()
        {
            base.Back();

            // Returns false whenever a member load source exists (after cancelling it), and true
            // only if no group was ever selected.
            if (_keyHolderLoadingCancellationTokenSource != null)
            {
                _keyHolderLoadingCancellationTokenSource.Cancel();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The commands are assigned once in the constructor and exposed for binding.
        /// </summary>
        public RelayCommand<string> CreateGroupCommand { get; private set; }
        public RelayCommand DeleteSelectedGroupCommand { get; private set; }
        public RelayCommand<string> RenameSelectedGroupCommand { get; private set; }
        public RelayCommand<string> AddMemberToSelectedGroupCommand { get; private set; }
        public RelayCommand LeaveSelectedGroupCommand { get; private set; }
        public RelayCommand RemoveSelectedMembersFromSelectedGroupCommand { get; private set; }
        public RelayCommand GrantOwnershipOfSelectedGroupToSelectedMembersCommand { get; private set; }
        public RelayCommand RevokeOwnershipOfSelectedGroupToSelectedMembersCommand { get; private set; }
        public RelayCommand UpgradeCommand { get; private set; }
    }
}
