/*
 * Base for top-level handlers: subclasses implement Execute against the whole parsed IOptions
 * object.
 */
namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    abstract class AbstractTopLevelOptionsHandler : AbstractOptionsHandler, ITopLevelOptionsHandler
    {
        public abstract ParsingResult Execute(RenteviaApp app, IOptions options);
    }
}
