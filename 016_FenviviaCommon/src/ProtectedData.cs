/*
 * Static facade that forwards byte-array and string protect and unprotect calls unchanged to one
 * shared AbstractProtectedData and returns its result as is.
 */
namespace Fenvivia.Common
{
    public static class ProtectedData
    {
        /// <summary>
        /// Must be assigned before any call, because while it is null every method throws
        /// NullReferenceException. Assigning it swaps the backend for all callers at once.
        /// </summary>
        public static AbstractProtectedData Implementation;

        public static byte[] Protect(byte[] userData)
        {
            var result = Implementation.Protect(userData);

            return result;
        }

        public static string Protect(string userData)
        {
            var result = Implementation.Protect(userData);

            return result;
        }

        /// <summary>
        /// useFenviviaEntropy is passed through unchanged and defaults to true.
        /// </summary>
        public static byte[] Unprotect(byte[] encryptedData, bool useFenviviaEntropy = true)
        {
            var result = Implementation.Unprotect(encryptedData, useFenviviaEntropy);

            return result;
        }

        public static string Unprotect(string encryptedString, bool useFenviviaEntropy = true)
        {
            var result = Implementation.Unprotect(encryptedString, useFenviviaEntropy);

            return result;
        }
    }
}
