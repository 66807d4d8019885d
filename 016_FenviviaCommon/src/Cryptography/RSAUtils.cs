/*
 * Converts RSA keys between PEM text and the RSAParameters type by way of BouncyCastle, with
 * CryptoConvert translating between the two key representations. Reading wraps the bare key body
 * in PEM begin and end markers before parsing, so callers pass the key without header and footer.
 * Writing can strip those markers off again. Key generation is delegated to the Implementation
 * instance, which must be assigned before Create is called.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using System.IO;

namespace Fenvivia.Common.Cryptography
{
    public static partial class RSAUtils
    {
        public static AbstractRSAUtils Implementation { get; set; }

        public static RSAParameters ConvertPemToRSAParameters(string pem, int keySize, bool includePrivateKey)
        {
            // Trailing NUL characters are removed so they do not end up between the key body and
            // the end marker.
            pem = pem.TrimEnd('\0');

            if (includePrivateKey)
            {
                var pemString = PemBeginPrivateKey + pem + PemEndPrivateKey;

                PemReader pemReader = null;
                try
                {
                    pemReader = new PemReader(new StringReader(pemString));
                    // The cast throws InvalidCastException if the text parses to something other
                    // than a key pair; only the private half, with its CRT components, is
                    // converted.
                    var kp = (AsymmetricCipherKeyPair)pemReader.ReadObject();
                    return CryptoConvert.ConvertFromBouncyCastleRSAToFenviviaRSA((RsaPrivateCrtKeyParameters)kp.Private);
                }
                finally
                {
                    // The reader is still null if its constructor threw, so disposal is guarded.
                    if (pemReader != null)
                    {
                        pemReader.Reader.Dispose();
                    }
                }
            }

            var pemStringPublicKey = PemBeginPublicKey + pem + PemEndPublicKey;

            PemReader publicPemReader = null;
            try
            {
                publicPemReader = new PemReader(new StringReader(pemStringPublicKey));
                // A public key PEM parses straight to key parameters rather than to a key pair.
                var kp = (RsaKeyParameters)publicPemReader.ReadObject();
                return CryptoConvert.ConvertFromBouncyCastleRSAToFenviviaRSA(kp);
            }
            finally
            {
                if (publicPemReader != null)
                {
                    publicPemReader.Reader.Dispose();
                }
            }
        }

        public static string ConvertRSAParametersToPem(
            RSAParameters rsaParameters,
            int keySize,
            bool includePrivateKey,
            bool includeHeaderAndFooter
            )
        {
            using (var textWriter = new StringWriter())
            {
                var pemWriter = new PemWriter(textWriter);
                if (includePrivateKey)
                {
                    var kp = CryptoConvert.ConvertFromFenviviaRSAToBouncyCastlePrivateRSA(rsaParameters);
                    pemWriter.WriteObject(kp);
                }
                else
                {
                    var publickKPKey = CryptoConvert.ConvertFromFenviviaRSAToBouncyCastlePublicRSA(rsaParameters);
                    pemWriter.WriteObject(publickKPKey);
                }
                // Flushed before the text is read, so all written output is present in textWriter.
                pemWriter.Writer.Flush();

                var returnValue = textWriter.ToString();
                textWriter.Dispose();

                // Without header and footer, the marker strings are removed by plain text
                // replacement.
                if (!includeHeaderAndFooter)
                {
                    if (includePrivateKey)
                    {
                        returnValue = returnValue.Replace(PemBeginPrivateKey, string.Empty)
                            .Replace(PemFooterPrivateKey, string.Empty);
                    }
                    else
                    {
                        returnValue = returnValue.Replace(PemBeginPublicKey, string.Empty)
                            .Replace(PemFooterPublicKey, string.Empty);
                    }
                }

                return returnValue;
            }
        }

        public static RSAParameters ConvertPrivateToPublicKey(RSAParameters rsaParameters, int keySize)
        {
            // Only the modulus and exponent are copied, so the result carries no private key
            // material.
            return new RSAParameters {Exponent = rsaParameters.Exponent, Modulus = rsaParameters.Modulus};
        }

        public static RSAParameters Create(int keySize, bool includePrivates)
        {
            return Implementation.Create(keySize, includePrivates);
        }
    }
}
