/*
 * When --custom-key is set, copies that flag and the --random-path value onto the app; without it,
 * nothing changes.
 */
namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    class CustomKeyOptionsHandler : AbstractTopLevelOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, IOptions options)
        {
            var optionsOrNull = options as Options;
            if (optionsOrNull == null || optionsOrNull.CustomKey == false)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            app.IsInCustomKeyMode = optionsOrNull.CustomKey;
            app.CustomKeyFilePath = optionsOrNull.CustomKeyPath;
            // NotParsed is returned even after the settings have been applied.
            return new ParsingResult(OpStatus.NotParsed);
        }
    }
}
