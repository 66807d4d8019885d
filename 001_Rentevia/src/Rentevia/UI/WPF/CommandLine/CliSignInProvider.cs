using System;
using System.IO;
using System.Threading;
using Rentevia.Core.Domain;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// The sign-in provider of the sign-in command: it answers the core's request for credentials
    /// once with the command line's, and writes how the sign-in ended to the command's console
    /// (while the caller still listens).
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
                Write($"Sign-in failed: {exception.Message}");
                return;
            }

            completionHandler(_credentials, CancellationTokenSource.Token);
        }

        public void OnSignInComplete(bool cancelled)
        {
            Write(cancelled ? "Sign-in cancelled." : "Signed in.");
        }

        private void Write(string message)
        {
            Log.CLI.Info(message);
            try
            {
                _console.WriteLine();
                _console.WriteLine(message);
            }
            catch (Exception e)
            {
                // The command has ended and Rentevia-CLI no longer listens.
                Log.CLI.Warn(e);
            }
        }
    }
}
