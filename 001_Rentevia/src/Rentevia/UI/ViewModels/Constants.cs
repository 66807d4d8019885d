namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// The name of the member of every dialog enum that means no dialog is open.
    /// </summary>
    public static class Constants
    {
        public const string NONE_DIALOG = "NoDialog";
    }
}
