/*
 * Base type for handlers that carry out one parsed sub-command against the running app.
 */
using Rentevia.UI.WPF.CommandLine.Handler;

namespace Rentevia.UI.WPF.CommandLine
{
    internal abstract class AbstractSubOptionsHandler : AbstractOptionsHandler, ISubOptionsHandler
    {
        public new abstract ParsingResult Execute(RenteviaApp app, ISubOptions subOptions);
    }
}
