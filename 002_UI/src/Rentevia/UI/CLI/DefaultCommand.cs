/*
 * Handles any command without a dedicated class. Each reply is printed, and an end-of-command
 * signal ends the wait. While waiting, each poll asks the app whether it is still busy. A volatile
 * state is shared between the polling loop and Receive; abort, busy and end replies update it, and
 * the exit code is taken from the end or not-busy reply.
 */
namespace Rentevia.UI.CLI
{
    using Rentevia.UI.WPF.Messaging;

    using System;

    public class DefaultCommand : AbstractCommand
    {
        /// <summary>
        /// Volatile, so that state written by Receive is seen by the polling loop in Run.
        /// </summary>
        private volatile CommandState _state;
        
        public DefaultCommand( String args, PipeClient messenger) : base(args, messenger)
        {
            _state = CommandState.Running;
        }
        
        public override Boolean CanCloseCli => IsFinished() != CommandState.Running;

        public override void Abort()
        {
            try
            {
                // Any failure to deliver the abort request is ignored.
                Messenger.Send(Signals.Create(Signal.AbortCommand));
            }
            catch { }
        }

        protected override CommandState IsFinished()
        {
            // Aborted and Completed are final; once either is reached, no further busy checks are
            // sent.
            if (_state == CommandState.Aborted || _state == CommandState.Completed) return _state;

            try
            {
                // The reply is not read here. This poll returns the state as last set, and Receive
                // changes it when a CheckIsBusy reply is handled.
                Messenger.Send(Signals.Create(Signal.CheckIsBusy));
            }
            catch (PipeException) { _state = CommandState.Aborted; }

            return _state;
        }

        protected CommandState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public override void Receive( String responseMessage)
        {
            HandleReceiveAbortAndBusy(responseMessage);

            // Sets the state, the process exit code and the event together, so Run's wait returns
            // Completed.
            if (Signals.IsSignal(responseMessage, Signal.EOC))
            {
                _state = CommandState.Completed;

                // Retrieve exit code
                Environment.ExitCode = Signals.GetExitCode(responseMessage, Signal.EOC);
                
                // End of Command
                Semaphore.Set();
            }

			// Signal messages are printed too, not only plain output.
			Console.Write(responseMessage);
        }

        protected void HandleReceiveAbortAndBusy( String responseMessage)
        {
            if (Signals.IsSignal(responseMessage, Signal.AbortCommand))
            {
                Console.WriteLine("\nPress CTRL+C again to terminate Rentevia-CLI if in interactive mode.");
                _state = CommandState.Aborted;
            }

            if (Signals.IsSignal(responseMessage, Signal.CheckIsBusy))
            {
                // A CheckIsBusy reply that carries neither True nor False still counts as
                // Completed, but leaves the exit code unchanged.
                if (Signals.IsSignal(responseMessage, Signal.CheckIsBusyTrue)) { _state = CommandState.Running; }
                else
                {
                    if (Signals.IsSignal(responseMessage, Signal.CheckIsBusyFalse))
                    {
                        Environment.ExitCode = Signals.GetExitCode(responseMessage, Signal.CheckIsBusyFalse);
                    }

                    _state = CommandState.Completed;
                }
            }
        }
    }
}
