namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Which dialog the account settings show. NoDialog means none is open.
    /// </summary>
    public enum AccountDialog
    {
        NoDialog,
        ConfirmSignOut,
    }
}
