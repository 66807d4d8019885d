/*
 * Creates the AES and RSA providers requested through the abstract factory, returning AesProvider
 * and RsaCipher instances behind their interfaces.
 */
using Fenvivia.Common.Cryptography;

#nullable disable
internal sealed class CryptoServiceProviderFactory : AbstractCryptoServiceProviderFactory
{
  /// <summary>
  /// Callers that omit the modes get CBC with PKCS7 padding; key and both modes go straight to
  /// AesProvider.
  /// </summary>
  public override ISecAesCryptoServiceProvider CreateAesAesCryptoServiceProvider(
    IAesKey key,
    CipherMode cipherMode = CipherMode.CBC,
    PaddingMode paddingMode = PaddingMode.PKCS7)
  {
    ISecAesCryptoServiceProvider cryptoServiceProvider = (ISecAesCryptoServiceProvider) new AesProvider(key, cipherMode, paddingMode);
    return cryptoServiceProvider;
  }

  public override ISecRsaCryptoServiceProvider CreateRsaCryptoServiceProvider(IRsaKey key)
  {
    ISecRsaCryptoServiceProvider cryptoServiceProvider = (ISecRsaCryptoServiceProvider) new RsaCipher(key);
    return cryptoServiceProvider;
  }
}
