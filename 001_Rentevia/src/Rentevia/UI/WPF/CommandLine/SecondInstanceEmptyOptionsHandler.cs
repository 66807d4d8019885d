/*
 * Opens the drive or brings up the login window, ignoring any sub-options, and always reports
 * success.
 */
namespace Rentevia.UI.WPF.CommandLine
{
    class SecondInstanceEmptyOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            app.OpenDriveOrActivateLoginWindow();
            return new ParsingResult(OpStatus.OpSucceeded);
        }
    }
}
