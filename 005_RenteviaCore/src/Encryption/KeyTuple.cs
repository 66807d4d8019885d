/*
 * Groups related key material in one mutable object: an encrypted AES key, an encrypted RSA
 * private key, an RSA public key, an encrypted wrapping key and a KeyDictionary of further
 * encrypted keys. Every field starts as null, and the setters accept any value without checks, so
 * callers must handle missing parts.
 */
using System.Diagnostics;
using Fenvivia.Common.Cryptography.Interfaces;

namespace Rentevia.Core.Encryption
{
    public class KeyTuple
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEncryptedAesKey _encryptedAesKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEncryptedRsaPrivateKey _encryptedPrivateKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IRsaPublicKey _publicKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEncryptedAesKey _encryptedWrappingKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private KeyDictionary _encryptedKeys;

        public KeyTuple()
        {
        }

        public IEncryptedAesKey EncryptedAesKey
        {
            get { return _encryptedAesKey; }
            set { _encryptedAesKey = value; }
        }

        public IEncryptedRsaPrivateKey EncryptedPrivateKey
        {
            get { return _encryptedPrivateKey; }
            set { _encryptedPrivateKey = value; }
        }

        public IRsaPublicKey PublicKey
        {
            get { return _publicKey; }
            set { _publicKey = value; }
        }

        public IEncryptedAesKey EncryptedWrappingKey
        {
            get { return _encryptedWrappingKey; }
            set { _encryptedWrappingKey = value; }
        }

        /// <summary>
        /// Stores the same KeyDictionary object that was assigned, so changes made through either
        /// reference show up in both.
        /// </summary>
        public KeyDictionary EncryptedKeys
        {
            get { return _encryptedKeys; }
            set { _encryptedKeys = value; }
        }
    }
}
