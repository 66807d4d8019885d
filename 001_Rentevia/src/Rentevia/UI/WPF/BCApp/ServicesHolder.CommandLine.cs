using System;
using System.Linq;
using Fenvivia.Common.Helpers;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The command line: the parser that runs the commands of Rentevia-CLI, and the app's pipe
    /// servers that hand it their requests (the app pipe the command lines, the signal pipe the
    /// abort signal).
    /// </summary>
    public static partial class ServicesHolder
    {
        public static CommandLineParser CommandLineService { get; private set; }

        static partial void InitializeCommandLine()
        {
            // The servers read the parser from here, so it comes first.
            CommandLineService = new CommandLineParser();
            // q|quit ends the program the way its exit ends (LegacyRenteviaApp.Exit, last step).
            CommandLineService.QuitRequested += (sender, args) => DispatcherHelper.CheckBeginInvokeOnUI(() => System.Windows.Application.Current.Shutdown());
            RenteviaPipeAppServer.Instance.StartListeningAsync();
            RenteviaPipeSignalServer.Instance.StartListeningAsync();

            // Rentevia-CLI starts the program with its command line and reply pipe.
            CommandLineService.DispatchStartArguments(Environment.GetCommandLineArgs().Skip(1).ToArray());
        }
    }
}
