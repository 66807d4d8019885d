using Rentevia.Encryption.Headers;

namespace Rentevia.Encryption.Streams
{
    /// <summary>
    /// The file formats, by the id their raw header starts with. The advanced format is also the
    /// header's artifact and the type of its wrapped file keys.
    /// </summary>
    public static class Id
    {
        public const string ObfuscatedFilename = RawHeader.Id01;

        public const string AdvancedRsaOaep256HmacSha512 = RawHeader.Id02;
    }
}
