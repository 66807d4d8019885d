using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Core.Annotations;
using ManyConsole;
using IConsoleCommand = ManyConsole.IConsoleCommand<Rentevia.UI.WPF.CommandLine.StdoutPreparsingHelper.StdOutResult , ManyConsole.DefaultCommandSettings>;
using ConsoleCommandDispatcher = ManyConsole.ConsoleCommandDispatcher<Rentevia.UI.WPF.CommandLine.StdoutPreparsingHelper.StdOutResult, ManyConsole.DefaultCommandSettings>;

namespace Rentevia.UI.WPF.CommandLine
{
	/// <summary>
	/// This class is used to pre-parse the stdout option of the command
	/// This is needed because the writers for logging need to be set up correctly
	/// </summary>
	class StdoutPreparsingHelper : ConsoleCommand<StdoutPreparsingHelper.StdOutResult, DefaultCommandSettings>
	{
		private readonly StdOutResult _result;

		public StdoutPreparsingHelper()
		{
			_result = new StdOutResult();

			// The command name is prepended to the args in TryParseStdOut so the dispatcher always
			// selects this command.
			IsCommand(nameof(StdoutPreparsingHelper), "");
			HasOption<string>("stdout=", "", s => _result.StdOut = s);
			// Accepting any other arguments lets the full command line pass through while only
			// stdout is picked out.
			AllowsAnyAdditionalArguments("");
		}

		public override StdOutResult Run(string[] remainingArguments, ref DefaultCommandSettings settings)
		{
			return _result;
		}

		/// <summary>
		/// Tries to parse the stdout parameter and returns the args without these parameters and the console which should be used as stdout (CON/null)
		/// </summary>
		internal static bool TryParseStdOut(IList<string> cleanedArgs, [CanBeNull] out string[] argsWithoutStdOut, [CanBeNull] out TextWriter stdOutConsole)
		{
			// Help and error output go to TextWriter.Null so this pre-pass prints nothing.
			var stdOutPreparsingResult = ConsoleCommandDispatcher.DispatchCommand(new StdoutPreparsingHelper(), (new [] { nameof(StdoutPreparsingHelper) }).Concat(cleanedArgs).ToArray(), TextWriter.Null);
			// A parse failure or empty pipe name means no pipe is opened and both outputs are
			// null.
			if (stdOutPreparsingResult.ExitCode != 0 || string.IsNullOrWhiteSpace(stdOutPreparsingResult.StdOut))
			{
				argsWithoutStdOut = null;
				stdOutConsole = null;
				return false;
			}

			// The pipe writer is created before the index lookup, so stdOutConsole can be set even
			// when false is returned below.
			stdOutConsole = new Messaging.PipeWriter(new Messaging.PipeClient(stdOutPreparsingResult.StdOut));

			// there's no better way to get the index of stdout
			var index = cleanedArgs.IndexOf("--stdout");

			// there's no stdout option
			if (index == -1)
			{
				// invalid result, but will not be relevant since this will by overridden by console writer
				argsWithoutStdOut = null;
				return false;
			}

			// Removes the option and the value after it: [a, --stdout, p, b] gives [a, b].
			argsWithoutStdOut = cleanedArgs.Take(index).Concat(cleanedArgs.Skip(index + 2)).ToArray();

			return true;
		}

		internal class StdOutResult : ICommandResult
		{
			public int ExitCode { get; set; }

			public string StdOut { get; set; }
		}
	}
}
