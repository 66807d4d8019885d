using System.Security.Cryptography;
using System.Text;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// Turns a fixed identifier into the name the app and its clients agree on (e.g. a pipe's):
    /// the SHA-256 of its UTF-8 bytes, as upper-case hex.
    /// </summary>
    public static class HashHelper
    {
        public static string HashString(string value)
        {
            using (var sha256 = SHA256.Create())
            {
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(value));
                var result = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    result.Append(b.ToString("X2"));
                }

                return result.ToString();
            }
        }
    }
}
