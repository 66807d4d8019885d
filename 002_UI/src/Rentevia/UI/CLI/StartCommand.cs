/*
 * Launches Rentevia when it is not already running and shows an indeterminate progress display
 * while the base Run starts the executable and waits. The wait ends early when Receive sees the
 * RenteviaStarted signal. Otherwise a poll every 60 seconds ends it once the server answers.
 */
namespace Rentevia.UI.CLI
{
    using Rentevia.UI.WPF.CommandLine;
    using Rentevia.UI.WPF.Messaging;

    using System;

    public class StartCommand : AbstractCommand
    {
        public StartCommand( String args, PipeClient messenger) : base(args, messenger)
        {
            // Polls are rare, so the started signal normally ends the wait first.
            SemaphoreTimeSpan = TimeSpan.FromSeconds(60);
        }

        public override Boolean CanCloseCli => true;

        public override void Abort() { }

        protected override CommandState IsFinished()
        {
            // Success means the server has become reachable.
            return IsBcStarted ? CommandState.Completed : CommandState.Running;
        }

        public override void Receive( String responseMessage)
        {
            if (Signals.IsSignal(responseMessage, Signal.RenteviaStarted))
            {
                Semaphore.Set();
            }

            Console.Write(responseMessage);
        }

        public override CommandState Run()
        {
            if (IsBcStarted)
            {
                System.Console.Error.WriteLine("\nRentevia already running!");
                // Exit code 3 marks that the app was already running; TerminateCommand uses the
                // same code when nothing is running.
                Environment.ExitCode = 3;
                return CommandState.Completed;
            }

            var progress = new IndeterminateProgress(Console);
            progress.StartAsync();
            var result = base.Run();
            progress.Stop();
            Console.WriteLine("Rentevia started.");
            return result;
        }
    }
}
