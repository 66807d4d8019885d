/*
 * Ignores the app and the options and always reports NotParsed, so it performs no action.
 */
namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    class ImporterOptionsHandler : AbstractTopLevelOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, IOptions options)
        {
            return new ParsingResult(OpStatus.NotParsed);
        }
    }
}
