/*
 * Pairs an email with a local key file path; both values stay settable after construction.
 */
namespace Rentevia.Core.KeyServer
{
    public class KeyFileVerification
    {
        public KeyFileVerification(string email, string localKeyFilePath)
        {
            Email = email;
            LocalKeyFilePath = localKeyFilePath;
        }

        public string Email { get; set; }

        public string LocalKeyFilePath { get; set; }
    }
}
