/*
 * Shuts down a running Rentevia. The quit arguments are forwarded through the base Run, while a
 * background task probes every 100 ms until the pipe server stops answering and then releases the
 * wait. When nothing is running, it writes an error, sets exit code 3 and returns at once.
 */
namespace Rentevia.UI.CLI
{
    using Rentevia.UI.CLI.Messaging;
    using Rentevia.UI.WPF.CommandLine;
    using Rentevia.UI.WPF.Messaging;

    using System;
    using System.Threading.Tasks;

    public class TerminateCommand : AbstractCommand
    {
        public TerminateCommand(String args, PipeClient messenger) : base(args, messenger) {}

        public override Boolean CanCloseCli => IsFinished() != CommandState.Running;

        public override void Abort()
        {
            // No abort necessary for termination command
        }

        protected override CommandState IsFinished()
        {
            // This is the reverse of StartCommand: the command is still Running while the server
            // answers.
            return IsBcStarted ? CommandState.Running : CommandState.Completed;
        }

        public override CommandState Run()
        {
            if (!IsBcStarted)
            {
                System.Console.Error.WriteLine("\nRentevia is not running!");
                Environment.ExitCode = 3;
                // Leaves the event signalled, so any later wait on it returns immediately.
                Semaphore.Set();
                return CommandState.Completed;
            }

            // The task is started before base.Run, so the probing overlaps the sending. Example:
            // if the app exits 250 ms after the quit request, the third probe, at about 300 ms,
            // finds it gone and sets the event, and Run returns without waiting out the one-second
            // slice.
            Task.Factory.StartNew(() => { do { System.Threading.Thread.Sleep(100); } while (IsBcStarted); Semaphore.Set(); });

            var progress = new IndeterminateProgress(Console);
            progress.StartAsync();
            var result = base.Run();
            progress.Stop();
            Console.WriteLine("Rentevia terminated.");
            return result;
        }
        public override void Receive( String responseMessage)
        {
            // Replies are only echoed; completion is detected by the probing task.
            Console.Write(responseMessage);
        }
    }
}
