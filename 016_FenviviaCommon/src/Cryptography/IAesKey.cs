namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// AES key material: ForEncryption and ForHashing are the two halves of Bytes.
    /// </summary>
    public interface IAesKey
    {
        byte[] Bytes { get; set; }
        int KeyLength { get; }
        int KeySize { get; }
        byte[] ForEncryption { get; }
        byte[] ForHashing { get; }
    }
}
