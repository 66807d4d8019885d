/*
 * Treats leftover command-line arguments as file paths and hands them to the decrypt handler.
 */
namespace Rentevia.UI.WPF.CommandLine.Handler.TopLevelOptionsHandler
{
    using System.Linq;

    internal class UntreadedArgsOptionsHandler : AbstractTopLevelOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, IOptions options)
        {
            var opts = options as Options;
            // Input that is not Options, a null list or an empty list returns NotParsed.
            if (opts == null || opts.UntreatedArgs == null || opts.UntreatedArgs.Count == 0)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            var decryptOptions = new DecryptOptionsHandler();
            // ComingFromUntreatedArgs tells the decrypt handler where the file list came from.
            return decryptOptions.Execute(app, new DecryptSubOptions() { ComingFromUntreatedArgs = true, Files = opts.UntreatedArgs.ToArray() });
        }
    }
}
