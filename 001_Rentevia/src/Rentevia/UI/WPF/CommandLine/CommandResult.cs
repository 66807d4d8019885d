using System;
using static Rentevia.UI.WPF.Messaging.Signals;
using ManyConsole;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    ///     Stores results of all <see cref="ConsoleCommand" />'s
    /// </summary>
    public class CommandResult : ICommandResult
    {
        /// <summary>
        /// A parameterless constructor, so the result can be created without arguments.
        /// </summary>
        public CommandResult()
        {
        }
        /// <summary>
        ///     Gets or sets the exit code of the command.
        /// </summary>
        /// <value>The exit code of the command.</value>
        public int ExitCode { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether an exception was thrown, or the help system was triggered, with this
        ///     command.
        /// </summary>
        /// <value><c>true</c> if an exception was thrown or if help system was triggered; otherwise, <c>false</c>.</value>
        public bool ExceptionThrownOrHelpCalled { get; set; }

        /// <summary>
        ///     Used to signal a command wants to cause a close of rentevia after it is done
        /// </summary>
        public bool QuitRenteviaAfterCommand { get; set; }

        public override string ToString()
        {
            // The exit code's name is looked up in the ExitCode enum; a value that is not defined
            // there yields an empty name.
            return $"Exitcode of command is {this.ExitCode}; This is {Enum.GetName(typeof(ExitCode), this.ExitCode)}";
        }
    }
}
