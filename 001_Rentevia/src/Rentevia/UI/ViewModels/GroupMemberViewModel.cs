using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// One member of a group: its membership, and the key holder loaded by the membership's id.
    /// </summary>
    public class GroupMemberViewModel : KeyHolderViewModel
    {
        public GroupMemberViewModel(GroupMembership model) : base(null, model.Id)
        {
            Model = model;
            IsOwner = model.Type == GroupMembershipType.OWNER.ToString();
        }

        public GroupMembership Model { get; }
    }
}
