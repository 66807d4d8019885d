/*
 * Returns NotParsed both when the options are not login options and when they are, so no login
 * action is taken.
 */
namespace Rentevia.UI.WPF.CommandLine
{
    class LoginOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            var options = subOptions as LoginSubOptions;

            if (options == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            return new ParsingResult(OpStatus.NotParsed);
        }
    }
}
