/*
 * Mutable container that bundles an encrypted AES key, an encrypted RSA private key with its
 * public key, an encrypted wrapping key and a KeyDictionary of further encrypted keys. Every
 * property is a plain get and set with no checks, so any of them may be null until a caller
 * assigns it.
 */
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.Encryption
{
  public class KeyTuple
  {
    private IEncryptedAesKey _EncryptedAesKey;
    private IEncryptedRsaPrivateKey _EncryptedPrivateKey;
    private IRsaPublicKey _PublicKey;
    private IEncryptedAesKey _encryptedWrappingKey;
    private KeyDictionary _encryptedKeys;

    public IEncryptedAesKey EncryptedAesKey
    {
      get
      {
        return _EncryptedAesKey;
      }

      set
      {
        _EncryptedAesKey = value;
      }
    }

    public IEncryptedRsaPrivateKey EncryptedPrivateKey
    {
      get
      {
        return _EncryptedPrivateKey;
      }

      set
      {
        _EncryptedPrivateKey = value;
      }
    }

    public IRsaPublicKey PublicKey
    {
      get
      {
        return _PublicKey;
      }

      set
      {
        _PublicKey = value;
      }
    }

    public IEncryptedAesKey EncryptedWrappingKey
    {
      get
      {
        return _encryptedWrappingKey;
      }

      set
      {
        _encryptedWrappingKey = value;
      }
    }

    public KeyDictionary EncryptedKeys
    {
      get
      {
        return _encryptedKeys;
      }

      set
      {
        _encryptedKeys = value;
      }
    }
  }
}
