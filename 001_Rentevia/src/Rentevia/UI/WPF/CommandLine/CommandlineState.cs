/*
 * Three command line states; their underlying values run 0 to 2 in declared order.
 */
namespace Rentevia.UI.WPF.CommandLine
{
    public enum CommandlineState
    {
        RenteviaPreInit,
        RenteviaInitialized,
        RenteviaUserAvailable
    }
}
