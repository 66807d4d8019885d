/*
 * Answers a pipe request for localized strings. Each argument is a Base64 UTF-8 resource key,
 * which is looked up in SecStrings for the current culture. The values are printed Base64-encoded
 * on one line as "key::value" pairs joined by ";;". The single argument ALL expands to every key
 * in _allStrings. Any failure is logged and nothing is printed.
 */
using Rentevia.Assets.Strings;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract;
using Fenvivia.Common.Helpers;
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace Rentevia.UI.WPF.CommandLine.Commands.PipeCommands
{
    public class RequestedStringsCommand : AbstractCommand<RequestedStringsOptions>
    {
        public RequestedStringsCommand()
        {
            this.IsCommand("get_requested_strings", string.Empty, true);
            this.AllowsAnyAdditionalArguments(string.Empty);
        }

        /// <summary>
        /// These keys are used when the caller asks for ALL; they are encoded before lookup, so
        /// they go through the same decode path as keys the caller supplies.
        /// </summary>
        private static readonly string[] _allStrings = new string[]
        {
            "All", "ApkInvalid", "Launching", "LaunchingApk.Android", "LaunchingApk.Apple", "LaunchingApk.Linux", "LaunchingApk.macOS", "LaunchingApk.Windows", "LaunchingBrowser", "LicenceExpired", "LicenceExpiredHint", "LicenceExpiredHintFree", "PasscodeInvalid", "PersonalOwner", "VerifyPortalLicence", "VersionChangedToLower", "hint"
        };

        public override void RunCommand(string[] remainingArguments, RequestedStringsOptions options)
        {
            try
            {
                string result = null;

                var resourceManager = SecStrings.ResourceManager;
                CultureInfo culture = EnvironmentUtils.CurrentCulture;

                // First() throws on an empty argument array; that exception, like malformed Base64
                // below, lands in the catch and is only logged.
                if (remainingArguments.First() == "ALL")
                {
                    remainingArguments = new string[_allStrings.Length];
                    var i = 0;
                    foreach (var str in _allStrings)
                    {
                        remainingArguments[i++] = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
                    }
                }

                foreach (var argument in remainingArguments)
                {
                    var decodedStringId = Encoding.UTF8.GetString(Convert.FromBase64String(argument));
                    string str = resourceManager.GetString(decodedStringId, culture);
                    // A key missing from the resources yields null, which is sent as an empty
                    // encoded value, so the reply still names every requested key.
                    str = Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? string.Empty));

                    // The first pair has no leading separator: for keys A and B the line reads
                    // A::a;;B::b, where the lowercase letters stand for the encoded values.
                    if (result == null)
                    {
                        result += argument + "::" + str;
                    }
                    else
                    {
                        result += ";;" + argument + "::" + str;
                    }
                }

                Console.WriteLine(result);
            }
            catch (Exception e)
            {
                LogCLIError(e, "get_requested_strings");
            }
        }
    }

    public class RequestedStringsOptions : IOptions
    {
    }
}
