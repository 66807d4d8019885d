namespace Rentevia.UI.SecToolkit
{
    /// <summary>
    /// The icon of a dialog; each member names the visual state the dialog's template shows.
    /// </summary>
    public enum SecDialogIcon
    {
        Standard,
        Info,
        Warning,
        Error
    }
}
