/*
 * Gives handlers ErrorToResult, which reads CommandLineParser.Instance's converter again on each
 * access.
 */
using System;
using Rentevia.UI.WPF.CommandLine;

namespace Rentevia.UI.WPF.CommandLine.Handler
{
    abstract class AbstractOptionsHandler : IOptionsHandler
    {
        internal Func<Exception, ParsingResult> ErrorToResult => CommandLineParser.Instance.ErrorToResult;
    }
}
