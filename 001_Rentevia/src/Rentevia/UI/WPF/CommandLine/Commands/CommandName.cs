namespace Rentevia.UI.WPF.CommandLine.Commands
{
    using System.Linq;

    /// <summary>
    /// List of names (CommandLine parser) of commands. 
    /// </summary>
    public static class CommandName
    {
        /// <summary>
        /// The quit command.
        /// </summary>
        public const string Quit = "q|quit";

        /// <summary>
        /// The start command.
        /// </summary>
        public const string Start = "start";

        /// <summary>
        /// Holds all values of this class.
        /// </summary>
        private static readonly string[] Commands =
            typeof(CommandName)
                .GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Where(k => k.FieldType == typeof(string))
                .Select(k => (string)k.GetValue(null))
                .ToArray();

        /// <summary>
        /// Gets all values of the constant fields in this class.
        /// </summary>
        public static string[] Values
        {
            // The array is built once by reflection over the public static string fields, so a new
            // command constant is picked up without editing a list. Callers get the same array
            // each time, so changing an element changes it for everyone.
            get { return Commands; }
        }
    }
}
