namespace Fenvivia.Common
{
    /// <summary>
    /// Platform data protection behind <see cref="ProtectedData"/>. The string forms take and give
    /// base64 text.
    /// </summary>
    public abstract class AbstractProtectedData
    {
        public abstract byte[] Protect(byte[] data);

        public abstract string Protect(string data);

        public abstract byte[] Unprotect(byte[] data, bool useFenviviaEntropy);

        public abstract string Unprotect(string data, bool useFenviviaEntropy);
    }
}
