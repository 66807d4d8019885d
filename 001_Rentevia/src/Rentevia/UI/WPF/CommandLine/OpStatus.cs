/*
 * Outcome of handling command-line input: not parsed, failed or succeeded.
 */
namespace Rentevia.UI.WPF.CommandLine
{
    internal enum OpStatus
    {
        NotParsed,
        OpFailed,
        OpSucceeded,
    }
}
