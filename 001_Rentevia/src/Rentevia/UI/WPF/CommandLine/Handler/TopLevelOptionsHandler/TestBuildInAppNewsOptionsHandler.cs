/*
 * Ignores the app and the options and always reports NotParsed, so it performs no action.
 */
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
	class TestBuildInAppNewsOptionsHandler : AbstractTopLevelOptionsHandler
	{
		public override ParsingResult Execute(RenteviaApp app, IOptions options)
		{
            return new ParsingResult(OpStatus.NotParsed);
		}
    }
}
