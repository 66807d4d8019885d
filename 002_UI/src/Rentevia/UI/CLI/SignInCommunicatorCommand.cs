/*
 * Runs a sign-in command over a pipe messenger and follows the replies with a two-step state
 * machine. Receive logs each message, checks it for abort or busy, passes it to the handler for
 * the current step, and then echoes it to the console. An end-of-command signal with exit code
 * zero starts a spinner and waits for the signed-in signal. A nonzero code, or the signed-in
 * signal, completes the command and sets Semaphore. Run then stops the spinner and reports
 * success.
 */
using System;
using System.Collections.Concurrent;
using Rentevia.UI.WPF;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;

namespace Rentevia.UI.CLI
{
    public class SignInCommunicatorCommand : DefaultCommand
    {
        #region Fields
        /// <summary>
        /// Holds every received message, added at the start of Receive before any other handling.
        /// </summary>
        private readonly ConcurrentBag<string> _log = new ConcurrentBag<string>();
        /// <summary>
        /// Stays null until the first end-of-command signal with exit code zero, and is created at
        /// most once.
        /// </summary>
        private IndeterminateProgress _progress;
        /// <summary>
        /// Starts at Init as the enum default and only ever moves forward to AfterCommandReturned.
        /// </summary>
        private SignInState _stateMachineState;
        #endregion
        #region Constructor
        public SignInCommunicatorCommand(string args, PipeClient messenger) :
            base(args, messenger)
        {
            // Ten-second timeout for the base command's semaphore wait.
            SemaphoreTimeSpan = TimeSpan.FromSeconds(10.0);
        }
        #endregion
        #region Methods
        private void ProcessInitstate(string message)
        {
            if (Signals.IsSignal(message, Signal.EOC))
            {
                Environment.ExitCode = Signals.GetExitCode(message, Signal.EOC);
                if (Environment.ExitCode != 0)
                {
                    State = CommandState.Completed;
                    Semaphore.Set();
                }
                else
                {
                    CreateAndStartProgress();
                }
                // Moves on even after a failing exit code, so any later messages are checked only
                // for the signed-in signal.
                _stateMachineState = SignInState.AfterCommandReturned;
            }
        }

        private void ProcessAfterCommandReturnedState(string message)
        {
            if (Signals.IsSignal(message, Signal.RenteviaSignedIn))
            {
                Environment.ExitCode = Signals.GetExitCode(message, Signal.RenteviaSignedIn);
                State = CommandState.Completed;
                Semaphore.Set();
            }
        }

        public override void Receive(string responseMessage)
        {
            _log.Add(responseMessage);
            HandleReceiveAbortAndBusy(responseMessage);
            // Sets the semaphore on abort, but the message still goes through the state machine
            // and to the console below.
            if (State == CommandState.Aborted)
            {
                Semaphore.Set();
            }
            switch (_stateMachineState)
            {
                case SignInState.Init:
                    ProcessInitstate(responseMessage);
                    break;
                case SignInState.AfterCommandReturned:
                    ProcessAfterCommandReturnedState(responseMessage);
                    break;
            }
            Console.Write(responseMessage);
        }

        private void CreateAndStartProgress()
        {
            if (_progress != null)
            {
                return;
            }

            _progress = new IndeterminateProgress(Console);
            _progress.StartAsync();
        }

        public override CommandState Run()
        {
            CommandState result = base.Run();
            StopProgress();
            // For example, an end-of-command signal with code 3 leaves ExitCode at 3, so nothing
            // is printed.
            if (Environment.ExitCode == 0 && result == CommandState.Completed)
            {
                // user signed in successfully
                Console.WriteLine("Successfully signed in.");
            }
            return result;
        }

        private void StopProgress()
        {
            _progress?.Stop();
        }
        #endregion
        /// <summary>
        /// Init waits for the end-of-command signal, and AfterCommandReturned waits for the
        /// signed-in signal.
        /// </summary>
        private enum SignInState
        {
            Init,
            AfterCommandReturned
        }
    }
}
