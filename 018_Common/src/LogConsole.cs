using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;

internal sealed class LogConsole : AbstractConsole
{
    public override void WriteLine(string message)
    {
        // When logging is off it returns early. With logging on it also does nothing.
        if (Log.Enabled == false)
        {
            return;
        }
    }
}
