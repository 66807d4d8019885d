/*
 * Runs a command from its parsed options plus the arguments left unparsed.
 */
namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    interface ICommandHandler<in T> where T : IOptions
    {
        void RunCommand(string[] remainingArguments, T options);
    }
}
