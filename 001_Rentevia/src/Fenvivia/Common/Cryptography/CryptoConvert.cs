/*
 * Translates RSA key material between this namespace's RSAParameters, Bouncy Castle key parameter
 * objects and the .NET System.Security.Cryptography.RSAParameters struct. Bouncy Castle big
 * integers are read and written as unsigned big-endian byte arrays. On the way out, the private
 * helper left-pads secret components to fixed widths. Unqualified RSAParameters here binds to the
 * type in this namespace, which is why the .NET struct is written with its full name.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;

namespace Fenvivia.Common.Cryptography
{
    public class CryptoConvert
    {
        public static RsaPrivateCrtKeyParameters ConvertFromFenviviaRSAToBouncyCastlePrivateRSA(RSAParameters rp)
        {
            // Sign 1 makes each BigInteger read its array as a non-negative big-endian magnitude,
            // so a leading high bit is not taken as a minus sign.
            return new RsaPrivateCrtKeyParameters(
                new BigInteger(1, rp.Modulus),
                new BigInteger(1, rp.Exponent),
                new BigInteger(1, rp.D),
                new BigInteger(1, rp.P),
                new BigInteger(1, rp.Q),
                new BigInteger(1, rp.DP),
                new BigInteger(1, rp.DQ),
                new BigInteger(1, rp.InverseQ));
        }

        public static RsaKeyParameters ConvertFromFenviviaRSAToBouncyCastlePublicRSA(RSAParameters rp)
        {
            // The false argument marks these parameters as a public key.
            return new RsaKeyParameters(
                false,
                new BigInteger(1, rp.Modulus),
                new BigInteger(1, rp.Exponent));
        }

        public static RSAParameters ConvertFromBouncyCastleRSAToFenviviaRSA(RsaKeyParameters rsaKey)
        {
            var secRsa = new RSAParameters()
            {
                Modulus = rsaKey.Modulus.ToByteArrayUnsigned()
            };

            // For a private key, Exponent holds the private exponent, so it goes into D padded to
            // the modulus width and the public Exponent is left unset.
            if (rsaKey.IsPrivate)
            {
                secRsa.D = GetByteArrayUnsigned(rsaKey.Exponent, secRsa.Modulus.Length);
            }
            else
            {
                secRsa.Exponent = rsaKey.Exponent.ToByteArrayUnsigned();
            }

            return secRsa;
        }

        public static RSAParameters ConvertFromBouncyCastleRSAToFenviviaRSA(RsaPrivateCrtKeyParameters privKey)
        {
            var secRsa = new RSAParameters()
            {
                Modulus = privKey.Modulus.ToByteArrayUnsigned(),
                Exponent = privKey.PublicExponent.ToByteArrayUnsigned(),

                P = privKey.P.ToByteArrayUnsigned(),
                Q = privKey.Q.ToByteArrayUnsigned()
            };

            // ToByteArrayUnsigned drops leading zero bytes, so D is widened to the modulus length
            // and DP, DQ and InverseQ to the prime lengths; for example, with a 256-byte modulus,
            // a D value that fits in 255 bytes gets one zero byte in front.
            secRsa.D = GetByteArrayUnsigned(privKey.Exponent, secRsa.Modulus.Length);
            secRsa.DP = GetByteArrayUnsigned(privKey.DP, secRsa.P.Length);
            secRsa.DQ = GetByteArrayUnsigned(privKey.DQ, secRsa.Q.Length);
            secRsa.InverseQ = GetByteArrayUnsigned(privKey.QInv, secRsa.Q.Length);

            return secRsa;
        }

        private static byte[] GetByteArrayUnsigned(BigInteger a, int length)
        {
            var ba = a.ToByteArrayUnsigned();

            // An exact fit is returned unchanged, and a value longer than the target width cannot
            // be represented, so it throws.
            if (ba.Length == length)
                return ba;
            else if (ba.Length > length)
                throw new ArgumentException("Invalid length of byte array when converting BigInteger", nameof(ba));
            else
            {
                var baPadded = new byte[length];
                // The value is right-aligned in the zeroed buffer; for example, bytes 01 02 with
                // length 4 become 00 00 01 02.
                Array.Copy(ba, 0, baPadded, length - ba.Length, ba.Length);
                return baPadded;
            }
        }
        

        public static System.Security.Cryptography.RSAParameters ConvertFromFenviviaRSAToSystemRSA(Fenvivia.Common.Cryptography.RSAParameters secParams)
        {
            // Each member maps to the member of the same name, and
            // ConvertFromSystemRSAToFenviviaRSA below performs the same mapping in reverse.
            return new System.Security.Cryptography.RSAParameters()
            {
                D = secParams.D,
                DP = secParams.DP,
                DQ = secParams.DQ,
                Exponent = secParams.Exponent,
                InverseQ = secParams.InverseQ,
                Modulus = secParams.Modulus,
                P = secParams.P,
                Q = secParams.Q
            };
        }

        public static Fenvivia.Common.Cryptography.RSAParameters ConvertFromSystemRSAToFenviviaRSA(System.Security.Cryptography.RSAParameters secParams)
        {
            return new Fenvivia.Common.Cryptography.RSAParameters()
            {
                D = secParams.D,
                DP = secParams.DP,
                DQ = secParams.DQ,
                Exponent = secParams.Exponent,
                InverseQ = secParams.InverseQ,
                Modulus = secParams.Modulus,
                P = secParams.P,
                Q = secParams.Q
            };
        }
    }
}
