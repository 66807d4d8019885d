namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// What closing a BaseWindow does: hide the window, or also quit the application.
    /// </summary>
    public enum CloseBehavior
    {
        CloseWindow,
        Quit
    }
}
