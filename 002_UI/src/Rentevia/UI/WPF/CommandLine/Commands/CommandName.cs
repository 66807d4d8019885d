/*
 * Values collects every public static string field of this class by reflection, so a new constant
 * appears in it automatically. Aliases stay as one string, e.g. "q|quit".
 */
using System.Linq;
using System.Reflection;

namespace Rentevia.UI.WPF.CommandLine.Commands
{
    internal static class CommandName
    {
        public const string Quit = "q|quit";
        public const string Start = "start";

        public static string[] Values { get; } = typeof (CommandName)
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(field => field.FieldType == typeof (string))
            .Select(field => field.GetRawConstantValue().ToString())
            .ToArray();
    }
}
