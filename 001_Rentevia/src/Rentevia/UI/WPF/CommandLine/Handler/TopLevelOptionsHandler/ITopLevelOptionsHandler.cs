/*
 * Contract for handlers that act on top-level options with the app and return a ParsingResult.
 */
namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    internal interface ITopLevelOptionsHandler : IOptionsHandler
    {
        ParsingResult Execute(RenteviaApp app, IOptions options);
    }
}
