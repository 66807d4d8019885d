namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// The MAC in front of the cipher text does not match: wrong key or changed data.
    /// </summary>
    public class InvalidMacException : SecCryptoException
    {
        public InvalidMacException() : base("Invalid MAC")
        {
        }
    }

    /// <summary>
    /// The cipher could not remove the padding: wrong key, IV or data.
    /// </summary>
    public class InvalidPaddingException : SecCryptoException
    {
        public InvalidPaddingException() : base("Invalid padding")
        {
        }
    }
}
