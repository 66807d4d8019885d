/*
 * Enumerates the login window's dialog states, with NoDialog meaning none shown.
 */
namespace Rentevia.UI.ViewModels
{
    public enum LoginWindowDialog
    {
        NoDialog,
        EnterNewPassword,
        OpenKeyFile,
    }
}
