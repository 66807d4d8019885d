namespace Rentevia.Common.IO
{
    /// <summary>
    /// Path helpers of the older common library.
    /// </summary>
    public static class IOUtils
    {
        public static string Combine(params string[] paths)
        {
            return System.IO.Path.Combine(paths);
        }

        /// <summary>
        /// Names of files that the system and the sync clients keep for themselves (folder
        /// settings, thumbnails, office lock files); they are left as they are.
        /// </summary>
        public static bool IsIgnorableFilename(string name)
        {
            var lower = name.ToLowerInvariant();
            return lower == "desktop.ini" || lower == "thumbs.db" || lower == ".ds_store" || lower.StartsWith("~$");
        }
    }
}
