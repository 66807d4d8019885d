namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Hash of HTTP Digest authentication; a session algorithm (e.g. MD5-sess) also hashes the
    /// nonces into A1.
    /// </summary>
    public interface IDigestHashAlgorithm
    {
        bool IsSession { get; }

        string ComputeHash(string input);
    }
}
