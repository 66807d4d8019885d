using System.Security;
using Rentevia.Core.Log;
using Rentevia.Core.Localization.Extensions;
using Rentevia.Desktop.Logger;
using Rentevia.Desktop.Pty;
using Rentevia.UI.WPF.CommandLine.CommandLine.DriveLetters;
using Rentevia.UI.WPF.Helper;
namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// Startup stages of the command-line session, in order.
    /// </summary>
    public enum CommandlineState
    {
        RenteviaPreInit,
        RenteviaInitialized,
        RenteviaUserAvailable
    }
}
