namespace Rentevia.UI.SecToolkit
{
    /// <summary>
    /// The buttons of a dialog; each member names the visual state the dialog's template shows.
    /// None shows the single generic button.
    /// </summary>
    public enum SecDialogButtonBar
    {
        None,
        Ok,
        OkCancel,
        YesNo
    }
}
