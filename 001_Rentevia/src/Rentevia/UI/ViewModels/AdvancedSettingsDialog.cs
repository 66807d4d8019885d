namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Which dialog the advanced settings show. NoDialog means none is open.
    /// </summary>
    public enum AdvancedSettingsDialog
    {
        NoDialog,
        ChangeDriveLetter,
        ConfirmEnableRecycleBin,
        ConfirmDisableRecycleBin,
        ConfirmEnableWindowsSearch,
        ConfirmDisableWindowsSearch,
    }
}
