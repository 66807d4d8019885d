/*
 * Holds process-wide feature switches as public static mutable fields, both on by default.
 */
namespace Rentevia.Core
{
    public static class Flags
    {
        public static bool IsAesKeyCacheFeatureEnabled = true;

        public static bool IsOfficeIntegrationFeatureEnabled = true;
    }
}
