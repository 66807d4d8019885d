using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The group's members as the group settings list them, and the ones selected there.
    /// </summary>
    public partial class RegularGroupViewModel
    {
        private Task membersLoading = Task.CompletedTask;

        /// <summary>
        /// The current user's view of the group: IsOwner tells whether the user owns it.
        /// </summary>
        public RegularGroupViewModel(RegularGroup model, IUser currentUser) : this(model)
        {
            IsOwner = model.IsMemberOwner(currentUser);
        }

        public ObservableCollection<GroupMemberViewModel> GroupMembers { get; } = new ObservableCollection<GroupMemberViewModel>();

        public ObservableCollection<GroupMemberViewModel> SelectedGroupMembers { get; } = new ObservableCollection<GroupMemberViewModel>();

        public string SelectedGroupMembersDisplayString => string.Join(", ", SelectedGroupMembers.Select(member => member.DisplayName));

        /// <summary>
        /// Lists the group's memberships (keeping the rows already there) and loads the key holder
        /// of each row not loaded yet.
        /// </summary>
        public void Synchronize(IUserManagementService userManagementService, CancellationToken cancellationToken)
        {
            GroupMembers.Synchronize(Model.Members.ToImmutableArray(), (viewModel, membership) => viewModel.Model.Id == membership.Id, membership => new GroupMemberViewModel(membership));
            membersLoading = Task.WhenAll(GroupMembers.Where(member => !member.IsLoadingSuccess).ToList().Select(member => member.Init(userManagementService, cancellationToken)));
        }

        public Task WaitForAllMembersLoaded()
        {
            return membersLoading;
        }

        public bool IsMembersLoaded()
        {
            return membersLoading.IsCompleted && !GroupMembers.Any(member => member.IsLoading);
        }

        public IEnumerable<IKeyHolder> GetSelectedGroupMembersAsKeyHolders()
        {
            return SelectedGroupMembers.Select(member => member.KeyHolder);
        }
    }
}
