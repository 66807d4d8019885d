/*
 * Converts RSA key parameters between the library's own RSAParameters type and the .NET one, field
 * by field. Both overloads are named ToCommonRsaParameters and differ only by argument type.
 */
using System.Security.Cryptography;
using Fenvivia.Common.Cryptography;

internal sealed class RsaParameterConverter : AbstractRSAUtils
{
    public RsaParameterConverter()
    {
    }

    public override Fenvivia.Common.Cryptography.RSAParameters Create(int keySize, bool keysOnly)
    {
        // Generates a fresh key pair of keySize bits. keysOnly is handed to ExportParameters,
        // whose flag decides whether the private fields D, DP, DQ, InverseQ, P and Q are exported.
        return ToCommonRsaParameters(new RSACryptoServiceProvider(keySize).ExportParameters(keysOnly));
    }

    public static System.Security.Cryptography.RSAParameters ToCommonRsaParameters(Fenvivia.Common.Cryptography.RSAParameters cryptoAPIRSA)
    {
        return new System.Security.Cryptography.RSAParameters
        {
            D = cryptoAPIRSA.D,
            DP = cryptoAPIRSA.DP,
            DQ = cryptoAPIRSA.DQ,
            Exponent = cryptoAPIRSA.Exponent,
            InverseQ = cryptoAPIRSA.InverseQ,
            Modulus = cryptoAPIRSA.Modulus,
            P = cryptoAPIRSA.P,
            Q = cryptoAPIRSA.Q
        };
    }

    public static Fenvivia.Common.Cryptography.RSAParameters ToCommonRsaParameters(System.Security.Cryptography.RSAParameters netRSA)
    {
        return new Fenvivia.Common.Cryptography.RSAParameters
        {
            D = netRSA.D,
            DP = netRSA.DP,
            DQ = netRSA.DQ,
            Exponent = netRSA.Exponent,
            InverseQ = netRSA.InverseQ,
            Modulus = netRSA.Modulus,
            P = netRSA.P,
            Q = netRSA.Q
        };
    }
}
