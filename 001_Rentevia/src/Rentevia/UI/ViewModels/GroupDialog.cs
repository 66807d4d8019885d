using System.Reactive.Linq;
using System.Windows;
using Rentevia.Core.UserManagement;
using Rentevia.Scapy.HttpClient;
using Rentevia.Sharing.Server.DownloadLink.Domain;
using Rentevia.Sharing.Server.Group.Domain;
using Rentevia.UI.Dialog.Wpf;
using Rentevia.UI.Dialog.Wpf.ViewModels;
using Rentevia.UI.Exceptions;
using Rentevia.UI.ViewModels._Abstract;
using Rentevia.UI.WPF.Helpers;
using GalaSoft.MvvmLight.Command;
using Fenvivia.Common.Extensions;
using ReactiveProperty = Reactive.Bindings.ReactiveProperty;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Which group dialog is shown. NoDialog means none is open.
    /// </summary>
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
        /// <summary>
        /// The two restriction values separate the upgrade messages shown for free and personal
        /// licenses when group creation is blocked.
        /// </summary>
        GroupCreationRestrictedByLicenseFree,
        GroupCreationRestrictedByLicensePersonal,
    }
}
