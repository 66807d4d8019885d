/*
 * Top-level handler for the debug flag: with Options whose Debug is set, it switches global
 * logging on via Log.Enabled and reports it; otherwise it returns NotParsed.
 */
using Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine
{
    class DebugOptionsHandler : AbstractTopLevelOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, IOptions options)
        {
            var opts = options as Options;
            if (opts == null || !opts.Debug)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            Log.Enabled = true;
            return new ParsingResult(OpStatus.OpSucceeded, "log enabled.");
        }
    }
}
