using System;
using System.IO;
using System.Threading;
using Rentevia.Core.Domain;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// The sign-in provider of the sign-in command: it answers the core's request for credentials
    /// once with the command line's, and ends the sign-in on the command's console with the
    /// signed-in signal and its exit code, which Rentevia-CLI waits for after the command's end.
    /// </summary>
    public class CliSignInProvider : ISignInProvider
    {
        private readonly TextWriter _console;
        private readonly UserCredentials _credentials;

        /// <param name="secondInstance">The command came from a second instance of the program rather than from Rentevia-CLI.</param>
        public CliSignInProvider(TextWriter console, UserCredentials credentials, CancellationTokenSource cancellationTokenSource, bool secondInstance)
        {
            _console = console;
            _credentials = credentials;
            CancellationTokenSource = cancellationTokenSource;
            SecondInstance = secondInstance;
        }

        public bool OneTimeProvider => true;

        public bool SecondInstance { get; }

        public CancellationTokenSource CancellationTokenSource { get; }

        public void OnRequireSignIn(string email, bool passphraseStored, string localKeyFilePath, Exception exception, Action<UserCredentials, CancellationToken> completionHandler)
        {
            if (exception != null)
            {
                Write($"Sign-in failed: {exception.Message}", Signals.ExitCode.UNKNOWN_ERROR);
                return;
            }

            completionHandler(_credentials, CancellationTokenSource.Token);
        }

        public void OnSignInComplete(bool cancelled)
        {
            Write(cancelled ? "Sign-in cancelled." : "Signed in.", cancelled ? Signals.ExitCode.ABORTED : Signals.ExitCode.SUCCESS);
        }

        private void Write(string message, Signals.ExitCode exitCode)
        {
            Log.CLI.Info(message);
            try
            {
                _console.WriteLine();
                _console.WriteLine(message);
                _console.Write(Signals.Create(Signal.RenteviaSignedIn, exitCode));
            }
            catch (Exception e)
            {
                // Rentevia-CLI no longer listens (it waits for the signal for a while only).
                Log.CLI.Warn(e);
            }
        }
    }
}
