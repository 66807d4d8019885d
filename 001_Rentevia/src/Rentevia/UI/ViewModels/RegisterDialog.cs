/*
 * Enumerates the register flow's dialog states, with NoDialog meaning none shown.
 */
namespace Rentevia.UI.ViewModels
{
    public enum RegisterDialog
    {
        NoDialog,
        CompletePurchase,
    }
}
