/*
 * Ignores the app and the options, including --add-enc-folder, and always returns a NotParsed
 * result.
 */
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
	class AddEncFolderOptionsHandler : AbstractTopLevelOptionsHandler
	{
		public override ParsingResult Execute(RenteviaApp app, IOptions options)
		{
			return new ParsingResult(OpStatus.NotParsed);
		}
    }
}
