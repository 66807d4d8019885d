/*
 * Defines the command-line sign-in command and its option types. The constructor registers the
 * command name, three options whose callbacks write into CommandOptions, and two positional
 * arguments. RunCommand can turn on debug mode and refuses to run in a second instance. Otherwise
 * it resets the stored user and hands the credentials to SignInManager.
 */
using System;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.Domain;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using Rentevia.UI.WPF.CommandLine.Commands.BcPreInitCommands;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common.Storage.Settings;
using static Rentevia.UI.WPF.Messaging.Signals;

namespace Rentevia.UI.WPF.CommandLine.Commands.BcInitializedCommands
{
    public class CustomKeyOption : IOptions
    {
    }
    public class InstallerOptions : IOptions
    {
        public string CustomData { get; set; }
    }

    public class SignInOptions : IOptions
    {
        public string LocalKeyfilePath { get; set; }
        public bool RememberPassword { get; set; }
        public bool Debug { get; set; }

    }

    public class SignInCommand : AbstractCommand<SignInOptions>, IBcInitializedCommand, ILoggableCommand
    {
        public SignInCommand()
        {
            IsCommand("sign-in|signin", "To sign-in to Rentevia");
            // Flags without a trailing '=' take no value and only set a bool;
            // "l|local-keyfile-path=" carries the path in s.
            HasOption("r|remember-password", "set to remember login state", s => { CommandOptions.RememberPassword = true; });         
            HasOption("l|local-keyfile-path=",
                      "the {KEYFILE_PATH} associated with the local account", s => { CommandOptions.LocalKeyfilePath = s; });
            HasOption("d|debug", "enables debug mode", s => { CommandOptions.Debug = true; });
            // RunCommand reads these by position, the email from index 0 and the password from
            // index 1.
            HasAdditionalArguments(2, "[E_MAIL] [PASSWORD]");
            HasSensitiveAdditionalArguments(1);
        }

        public override void RunCommand(string[] remainingArguments, SignInOptions options)
        {
            if (options.Debug)
            {
                // The returned task is not awaited, so sign-in setup continues while debug mode is
                // being switched on.
                DebugCommand.ToggleDebugAsync(true, Console, CancellationTokenSource.Token);
            }

            // The exit code becomes INVALID_PROGRAM_STATE before any settings are reset or
            // credentials are queued.
            if (SecondInstance)
            {
                LogCLIError("Cannot sign-in when Sign-In Window is open. Please quit Rentevia and try again.");
                this.ExitCode = ExitCode.INVALID_PROGRAM_STATE;
                return;
            }

            try
            {
                // With fewer than two arguments this indexing throws, and the catch below reports
                // UNKNOWN_ERROR.
                var email = remainingArguments[0];
                var password = remainingArguments[1];

                ((IPartialResettable)DefaultRenteviaSettings.Instance).ResetUser();

                // The provider shares this command's cancellation source, and the method returns
                // once it is registered, without waiting for a sign-in result.
                SignInManager.Instance.AddCredentialsProvider(new CliSignInProvider(this.Console, new UserCredentials(email, password, options.RememberPassword, options.LocalKeyfilePath), CancellationTokenSource, SecondInstance));

                this.Console.Write("\nSigning in");
            }
            catch (Exception e)
            {
                LogCLIError(e, "Sign-in failed");
                this.ExitCode = ExitCode.UNKNOWN_ERROR;
            }
        }
    }
}
