namespace Fenvivia.Common.Cryptography
{
    public interface IRsaKey
    {
        RSAParameters Parameters { get; set; }
    }
}
