namespace Rentevia.Core
{
    public static class Flags
    {
        /// <summary>
        /// Mutable static switches read process-wide; changing them affects every caller at once.
        /// </summary>
        public static bool IsAesKeyCacheFeatureEnabled = true;

        public static bool IsOfficeIntegrationFeatureEnabled = true;
    }
}
