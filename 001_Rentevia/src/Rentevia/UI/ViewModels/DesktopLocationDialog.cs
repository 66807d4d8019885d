namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Which dialog the location settings show. NoDialog means none is open.
    /// </summary>
    public enum DesktopLocationDialog
    {
        NoDialog,
        RemountWarning,
        Upgrade,
        UpgradePremium,
    }
}
