/*
 * Signal kinds. Signals turns each name into its "Signal"-prefixed text.
 */
namespace Rentevia.UI.WPF.Messaging
{
    public enum Signal
    {
        EOC = 0,
        AbortCommand,
        RenteviaStarted,
        CheckIsBusy,
        CheckIsBusyTrue,
        CheckIsBusyFalse,
        RenteviaSignedIn
    }
}
