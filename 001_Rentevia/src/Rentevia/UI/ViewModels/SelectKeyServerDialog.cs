/*
 * Enumerates key server selection dialog states, with NoDialog meaning none shown.
 */
namespace Rentevia.UI.ViewModels
{
    public enum SelectKeyServerDialog
    {
        NoDialog,
        OpenKeyFile,
        CreateKeyFile,
    }
}
