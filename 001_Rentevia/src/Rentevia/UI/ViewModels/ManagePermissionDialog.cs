namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Which dialog the permission management shows. NoDialog means none is open.
    /// </summary>
    public enum ManagePermissionDialog
    {
        NoDialog,
        AddUserPermission,
        AddGroupPermission,
        ApplyToDirectory,
        InviteUser,
    }
}
