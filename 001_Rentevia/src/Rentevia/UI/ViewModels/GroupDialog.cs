/*
 * Enumerates the group-related dialog states, from NoDialog through the create, delete, member,
 * ownership, rename and invite actions to two group-creation restriction cases.
 */
using System.Reactive.Linq;
using System.Windows;
using Rentevia.Core.UserManagement;
using GalaSoft.MvvmLight.Command;
using ReactiveProperty = Reactive.Bindings.ReactiveProperty;

namespace Rentevia.UI.ViewModels
{
    public enum GroupDialog
    {
        NoDialog,
        CreateGroup,
        DeleteGroup,
        AddMemberToGroup,
        LeaveGroup,
        RemoveMember,
        RenameGroup,
        GrantOwnership,
        RevokeOwnership,
        InviteUser,
        GroupCreationRestrictedByLicenseFree,
        GroupCreationRestrictedByLicensePersonal,
    }
}
