/*
 * AES key material that exposes its raw Bytes, its length and size, and separate byte views for
 * encryption and for hashing.
 */
namespace Rentevia.Core.IEncryption.IKeys
{
    public interface IAesKey
    {
        byte[] Bytes { get; set; }
        int KeyLength { get; }
        int KeySize { get; }
        byte[] ForEncryption { get; }
        byte[] ForHashing{ get;}
    }
}
