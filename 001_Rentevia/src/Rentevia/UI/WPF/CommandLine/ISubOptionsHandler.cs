/*
 * Contract for handlers that run a sub-command's options against the app and return a
 * ParsingResult.
 */
namespace Rentevia.UI.WPF.CommandLine
{
    using Rentevia.UI.WPF.CommandLine.Handler;

    internal interface ISubOptionsHandler : IOptionsHandler
    {
        ParsingResult Execute(RenteviaApp app, ISubOptions subOptions);
    }
}
