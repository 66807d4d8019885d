/*
 * Encrypts in place every string property marked SecEncryptedProperty on each object passing
 * through, then forwards the same object. It walks enumerables element by element and descends
 * into marked properties that hold non-string values. Each string gets an IV derived from its own
 * bytes and the key's hashing part. The output is Base64 of the IV followed by the ciphertext.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Analytics.Pipe
{
    public class Encryptor<T> : AbstractMiddleWare<T, T>
    {
        private readonly ISecAesCryptoServiceProvider _cryptoService;
        private readonly IAesKey _key;

        public Encryptor(IReceiver<T> nextReceiver, IAesKey key) : base(nextReceiver)
        {
            _key = key;
            _cryptoService = CryptoServiceProviderFactory.Create(_key, CipherMode.CBC, PaddingMode.PKCS7);
        }

        public override void Receive(T obj)
        {
            EncryptActivity(obj);
            Forward(obj);
        }

        private byte[] CreateHmacKey(byte[] buffer)
        {
            // The IV is the first 16 bytes of SHA-256 over the plaintext plus _key.ForHashing, so
            // equal inputs under the same key give equal output.
            var data = HashUtils.ComputeSHA256Hash(CommonUtils.Combine(buffer, _key.ForHashing));
            Array.Resize(ref data, 16);
            return data;
        }

        private string Encrypt(string str)
        {
            var buffer = Encoding.UTF8.GetBytes(str);
            // The IV is stored on the shared provider and read back below to prefix the result.
            _cryptoService.Iv = CreateHmacKey(buffer);
            var cipheredData = _cryptoService.EncryptAuthenticated(buffer);
            return Convert.ToBase64String(CommonUtils.Combine(_cryptoService.Iv, cipheredData));
        }

        private void EncryptActivity(object obj)
        {
            EncryptObject(obj);
        }

        private void EncryptObject(object obj)
        {
            if (obj == null)
                return;

            // For a collection, only its elements are inspected, not its own properties.
            if (obj is System.Collections.IEnumerable en)
            {
                foreach (var element in en)
                    EncryptObject(element);

                return;
            }

            // DeclaredProperties lists only properties declared on the runtime type itself, not
            // inherited ones.
            foreach (var prop in obj.GetType().GetTypeInfo().DeclaredProperties
                .Where(a => a.IsDefined(typeof(SecEncryptedPropertyAttribute))))
            {
                var getter = prop.GetMethod;
                // Indexers and properties without a getter are skipped.
                if (getter == null || getter.GetParameters().Length != 0)
                    continue;

                var value = getter.Invoke(obj, Array.Empty<object>());
                if (!(value is string str))
                {
                    // recursively call EncryptObject
                    EncryptObject(value);
                    continue;
                }

                var encryptedValue = Encrypt(str);
                var setter = prop.SetMethod;
                // Without a usable setter, the property keeps its plaintext.
                if (setter == null || setter.GetParameters().Length != 1)
                    continue;

                setter.Invoke(obj, new object[] {encryptedValue});
            }
        }
    }
}
