namespace Rentevia.Core
{
    /// <summary>
    /// Texts of the core's exceptions.
    /// </summary>
    internal static class Strings
    {
        public static string FilenameAccessDelinedLongMessage => "The name of this item can not be decrypted: you have no access to its key.";
    }
}
