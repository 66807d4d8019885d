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
    }
}
