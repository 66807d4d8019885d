/*
 * Handler signature for console events, plus control codes numbered as the Windows console control
 * signals.
 */
namespace Rentevia.UI.CLI
{
    public delegate void ConsoleEventHandler(object sender, ConsoleEventArgs e);

    public enum CtrlTypes
    {
        CTRL_C_EVENT = 0,
        CTRL_BREAK_EVENT = 1,
        CTRL_CLOSE_EVENT = 2,
        CTRL_LOGOFF_EVENT = 5,
        CTRL_SHUTDOWN_EVENT = 6
    }
}
