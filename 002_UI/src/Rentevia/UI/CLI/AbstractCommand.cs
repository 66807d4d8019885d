/*
 * Runs one CLI request against Rentevia. If the app is already listening, the argument string goes
 * to it over the app pipe; otherwise Rentevia.exe is started with those arguments. Run then blocks
 * on a ManualResetEvent, waking each SemaphoreTimeSpan to ask the subclass's IsFinished whether to
 * stop early. Subclasses release the wait by setting Semaphore, usually from Receive when a
 * closing signal arrives, and may change the slice length in their constructor.
 */
namespace Rentevia.UI.CLI
{
    using Rentevia.UI.CLI.Messaging;
    using Rentevia.UI.WPF.Messaging;

    using Fenvivia.Common.Helpers;
    using Fenvivia.Common.IO;

    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    public abstract class AbstractCommand
    {
        #region Constructor/Destructor

        protected AbstractCommand( string args, PipeClient messenger)
        {
            Messenger = messenger;
            // Created unset so that Run blocks; once a subclass sets it, it stays set, and every
            // later WaitOne returns at once.
            Semaphore = new ManualResetEvent(false);
            Args = args;

            // With this default, IsFinished is polled about once per second. StartCommand
            // overrides it.
            SemaphoreTimeSpan = TimeSpan.FromSeconds(1);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Inside subclasses this hides System.Console, so a plain Console.Write goes to
        /// SignalAwareConsole. Code that must reach the real error stream names System.Console
        /// explicitly.
        /// </summary>
        protected TextWriter Console { get; } = new SignalAwareConsole();

        protected Boolean IsBcStarted
        {
            get
            {
                // A PipeException is read as "no Rentevia server is reachable".
                try { return Messenger.IsServerAvailable(); }
                catch (PipeException) { return false; }
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Hands the raw arguments to the running app over its pipe (the reply is received like
        /// any other message), or launches the app with them, then waits in slices of
        /// SemaphoreTimeSpan; between slices IsFinished decides whether to stop early. A set
        /// semaphore always yields Completed.
        /// </summary>
        public virtual CommandState Run()
        {
            if (IsBcStarted)
                Receive(RenteviaPipeAppClient.Instance.Send(this.Args));
            else
                Process.Start(RenteviaPath, this.Args);
            // Example: with a 1 s slice and a command that ends after 3.5 s, IsFinished is asked
            // three times and returns Running each time. The wait then succeeds and Run returns
            // Completed.
            while (!this.Semaphore.WaitOne(this.SemaphoreTimeSpan))
            {
                CommandState isFinished = IsFinished();
                if (isFinished != CommandState.Running) return isFinished;
            }

            return CommandState.Completed;
        }

        #endregion

        public abstract Boolean CanCloseCli { get; }

        public abstract void Abort();

        protected abstract CommandState IsFinished();

        public abstract void Receive( string responseMessage);
        
        #region Arguments

        private String Args { get; }

        #endregion

        #region Semaphore

        protected ManualResetEvent Semaphore { get; }

        #endregion

        #region Messenger

        protected PipeClient Messenger { get; }

        #endregion

        #region Blocking Process

        /// <summary>
        /// Only the base class reads this, in Run; subclasses can only assign it.
        /// </summary>
        protected TimeSpan SemaphoreTimeSpan { private get; set; }

        #endregion

        #region Rentevia Path

        private String RenteviaPath
        {
            // The executable is looked for in the same folder as the running assembly.
            get { return Fenvivia.Common.IO.Path.Combine(EnvironmentUtils.GetAssemblyFolder(), "Rentevia.exe"); }
        }

        #endregion
        
        #region Structures

        public enum CommandState
        {
            Running,
            Completed,
            Aborted
        }

        #endregion
    }
}
