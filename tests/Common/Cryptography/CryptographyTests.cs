using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Xunit;
using HMAC = Fenvivia.Common.Cryptography.HMAC;
using ProtectedData = Fenvivia.Common.ProtectedData;
using Random = Fenvivia.Common.Cryptography.Random;

namespace Rentevia.Tests.Common.Cryptography
{
    public class CryptographyTests
    {
        public CryptographyTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        [Fact]
        public void SecureRandomGivesFreshBytesAndStringsOfTheAlphabet()
        {
            var first = Random.GetBytes(32);
            Assert.Equal(32, first.Length);
            Assert.NotEqual(first, Random.GetBytes(32));

            var text = Random.GetString(200);
            Assert.Equal(200, text.Length);
            Assert.All(text, c => Assert.Contains(c, "@ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789+"));
        }

        [Fact]
        public void HashesMatchTheirStandardVectors()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Hex(HashUtils.ComputeSHA256Hash(Encoding.ASCII.GetBytes("abc"))));
            // RFC 4231, test case 2
            Assert.Equal("5bdcc146bf60754e6a042426089575c75a003f089d2739839dec58b964ec3843",
                Hex(HashUtils.ComputeHash(HMAC.SHA256, Encoding.ASCII.GetBytes("what do ya want for nothing?"), Encoding.ASCII.GetBytes("Jefe"))));
            Assert.True(HashUtils.ConstantTimeCompare(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
            Assert.False(HashUtils.ConstantTimeCompare(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
            Assert.Equal(HashUtils.ComputeCacheKey("a"), HashUtils.ComputeCacheKey(new[] { "a" }));
            Assert.NotEqual(HashUtils.ComputeCacheKey("a"), HashUtils.ComputeCacheKey("b"));
        }

        [Fact]
        public void DataProtectionRoundTripsAndRefusesOtherEntropy()
        {
            Assert.Equal("settings", ProtectedData.Unprotect(ProtectedData.Protect("settings")));

            var foreign = System.Security.Cryptography.ProtectedData.Protect(new byte[] { 1, 2, 3 }, new byte[] { 9, 9, 9 }, DataProtectionScope.CurrentUser);
            Assert.ThrowsAny<CryptographicException>(() => ProtectedData.Unprotect(foreign));
        }

        [Fact]
        public void RsaCipherRoundTripsThroughThePemForm()
        {
            var privateKey = new RsaPrivateKey(RSAUtils.Create(2048, true));
            var publicKey = new RsaPublicKey(((RsaPublicKey)privateKey.GetPublicKey()).AsString());
            Assert.Equal(privateKey.Parameters.Modulus, publicKey.Parameters.Modulus);
            // Two copies of one key hash alike, as they compare equal.
            Assert.Equal(((RsaPublicKey)privateKey.GetPublicKey()).Parameters.GetHashCode(), publicKey.Parameters.GetHashCode());

            // Longer than one RSA block, so the data is encrypted in several blocks.
            var data = Random.GetBytes(600);
            var cipher = CryptoServiceProviderFactory.Create(publicKey).EncryptAuthenticated(data);
            Assert.Equal(data, CryptoServiceProviderFactory.Create(privateKey).DecryptAuthenticated(cipher));

            var otherKey = new RsaPrivateKey(RSAUtils.Create(2048, true));
            Assert.ThrowsAny<CryptographicException>(() => CryptoServiceProviderFactory.Create(otherKey).DecryptAuthenticated(cipher));
        }

        [Fact]
        public void AesRejectsChangedCipherText()
        {
            var aes = CryptoServiceProviderFactory.Create(AesKey.Create());
            var cipher = aes.EncryptAuthenticated(Encoding.UTF8.GetBytes("file key"));
            Assert.Equal("file key", Encoding.UTF8.GetString(aes.DecryptAuthenticated(cipher)));

            cipher[cipher.Length - 1] ^= 1;
            Assert.Throws<InvalidMacException>(() => aes.DecryptAuthenticated(cipher));
        }

        [Fact]
        public void CfbCryptWritesTheLastPartialBlockAtTheOutputOffset()
        {
            var key = AesKey.Create();
            var iv = Random.GetBytes(16);
            var plain = Encoding.UTF8.GetBytes("twenty bytes of text");

            var atZero = new byte[plain.Length];
            var provider = CryptoServiceProviderFactory.Create(key, Fenvivia.Common.Cryptography.CipherMode.CFB, Fenvivia.Common.Cryptography.PaddingMode.None);
            provider.Iv = iv;
            Assert.Equal(plain.Length, provider.Crypt(plain, 0, atZero, 0, plain.Length, Fenvivia.Common.Cryptography.CryptoStreamMode.Write));

            var atFive = new byte[plain.Length + 5];
            provider = CryptoServiceProviderFactory.Create(key, Fenvivia.Common.Cryptography.CipherMode.CFB, Fenvivia.Common.Cryptography.PaddingMode.None);
            provider.Iv = iv;
            Assert.Equal(plain.Length, provider.Crypt(plain, 0, atFive, 5, plain.Length, Fenvivia.Common.Cryptography.CryptoStreamMode.Write));

            Assert.Equal(Hex(atZero), Hex(atFive.Skip(5).ToArray()));
        }

        private static string Hex(byte[] bytes) => string.Concat(bytes.Select(b => b.ToString("x2")));
    }
}
