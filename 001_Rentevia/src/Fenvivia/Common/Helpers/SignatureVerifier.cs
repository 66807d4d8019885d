/*
 * Checks an RSA signature over data using a public key embedded in the code. The string overload
 * UTF-8 encodes the text and Base64-decodes the signature before calling the byte overload;
 * invalid Base64 throws FormatException. The byte overload builds a new key and verifier on every
 * call and passes HMAC.SHA1 as the hash choice.
 */
using System;
using System.Text;
using Fenvivia.Common.Cryptography;

namespace Fenvivia.Common.Helpers
{
    public static class SignatureVerifier
    {
        public static bool VerifyRsaData(string plain, string signature)
        {
            return SignatureVerifier.VerifyRsaData(Encoding.UTF8.GetBytes(plain), Convert.FromBase64String(signature));
        }

        public static bool VerifyRsaData(byte[] plain, byte[] signature)
        {
            var key = new RsaPublicKey("<RSAKeyValue><Modulus>xuojzURXYGyQD3tj3yvWywY4vyWdr4XWp6qoF4it94pH9ljwJ26n26I4qeytKM4rfg0h9MyEUwLb0CtZitJ9TPCwkoavgea8HaexHQJ7PTJwP1gKoemHmAOX7ahH0DWi5GhNrPwyiuYOC5Y0XJ8JcIFMMTYL9eEi6a68sGY0zq0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
            var verifier = CryptoServiceProviderFactory.Create(key);

            return verifier.Verify(plain, HMAC.SHA1, signature);
        }

    }
}
