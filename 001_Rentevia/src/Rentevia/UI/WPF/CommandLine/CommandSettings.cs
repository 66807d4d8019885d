using System.IO;
using System.Threading;
using static Rentevia.Core.States.Core.RenteviaCoreState;
using Rentevia.Core.States.Protection;
using ManyConsole;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    ///     Stores settings of all <see cref="ConsoleCommand" />'s
    /// </summary>
    public class CommandSettings : ICommandSettings
    {
        /// <summary>
        /// Leaves every property at its default; the get-only ones cannot be set later.
        /// </summary>
        public CommandSettings()
        {
            // required for the framework
        }

        /// <summary>
        /// All values except ConsoleOut are fixed here, because the other properties have no
        /// setter.
        /// </summary>
        public CommandSettings(
            TextWriter consoleOut, 
            bool skipExeInExpectedUsage, 
            bool globallyDisableTraceCommandAfterParse, 
            bool sentViaShellExtension,
            bool invokedBySecondInstance, 
            CoreState coreState,
            ProtectionState protectionState,
            CancellationTokenSource cancellationTokenSource)
        {
            this.InvokedBySecondInstance = invokedBySecondInstance;
            this.ConsoleOut = consoleOut;
            this.SkipExeInExpectedUsage = skipExeInExpectedUsage;
            this.GloballyDisableTraceCommandAfterParse = globallyDisableTraceCommandAfterParse;
            this.SentViaShellExtension = sentViaShellExtension;
            this.CoreState = coreState;
            this.ProtectionState = protectionState;
            this.CancellationTokenSource = cancellationTokenSource;
        }

        /// <summary>
        /// The only settable property, so the output target can be redirected after construction.
        /// </summary>
        public TextWriter ConsoleOut { get; set; }

        public bool SkipExeInExpectedUsage { get; }

        public bool GloballyDisableTraceCommandAfterParse { get; }

        /// <summary>
        /// Whether this process was started by the shell extension.
        /// </summary>
        public bool SentViaShellExtension { get; }

        /// <summary>
        /// This is used to sync up the commands with the second instance.
        /// Some commands might want to be run synchronously to have the hold of the UI thread.
        /// </summary>
        public bool InvokedBySecondInstance { get; }

        /// <summary>
        /// Shared with the caller, so a command and whoever created the settings can cancel through
        /// the same source.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; }

        public CoreState CoreState { get; }

        public ProtectionState ProtectionState { get; }

        public override string ToString()
        {
            // Only the invocation flags and the two states are listed; ConsoleOut, the token
            // source and the other flags are left out.
            return $"Settings are:{nameof(SentViaShellExtension)} = \"{this.SentViaShellExtension}\"; {nameof(InvokedBySecondInstance)} == \"{this.InvokedBySecondInstance}\"; CoreState == {this.CoreState}, ProtectionState = {this.ProtectionState}";
        }
    }
}
