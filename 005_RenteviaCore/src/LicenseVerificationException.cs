/*
 * A KeyServerException subtype with only a parameterless constructor.
 */
namespace Rentevia.Core
{
    public class LicenseVerificationException : KeyServerException
    {
        public LicenseVerificationException()
        {
        }
    }
}
