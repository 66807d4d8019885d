/*
 * Calls OnComplete(true) on the application's main object and always reports success, without
 * reading the sub-options.
 */
namespace Rentevia.UI.WPF.CommandLine
{
    internal class QuitOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            app.Rentevia.OnComplete(true);

            return new ParsingResult(OpStatus.OpSucceeded);
        }
    }

}
