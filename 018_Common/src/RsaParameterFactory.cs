using Fenvivia.Common.Cryptography;

internal sealed class RsaParameterFactory : AbstractRSAUtils
{
    /// <summary>
    /// isPublic true exports only the modulus and exponent. False also includes the private parts
    /// D, P, Q, DP, DQ and InverseQ.
    /// </summary>
    public override Fenvivia.Common.Cryptography.RSAParameters Create(int keySize, bool isPublic)
    {
        // Every call makes a fresh key pair of keySize bits; the provider is never disposed.
        var cryptoProvider = new System.Security.Cryptography.RSACryptoServiceProvider(keySize);
        var parameters = cryptoProvider.ExportParameters(isPublic);
        var result = ToCommonParameters(parameters);

        return result;
    }

    /// <summary>
    /// Copies the array references without cloning them, so the result shares its buffers with the
    /// source.
    /// </summary>
    public static System.Security.Cryptography.RSAParameters ToCommonParameters(RSAParameters self)
    {
        var result = new System.Security.Cryptography.RSAParameters
        {
            D = self.D,
            DP = self.DP,
            DQ = self.DQ,
            Exponent = self.Exponent,
            InverseQ = self.InverseQ,
            Modulus = self.Modulus,
            P = self.P,
            Q = self.Q
        };

        return result;
    }

    /// <summary>
    /// The reverse mapping. Both directions must list the same eight fields, or a round trip loses
    /// key material.
    /// </summary>
    public static RSAParameters ToCommonParameters(System.Security.Cryptography.RSAParameters self)
    {
        var result = new RSAParameters
        {
            D = self.D,
            DP = self.DP,
            DQ = self.DQ,
            Exponent = self.Exponent,
            InverseQ = self.InverseQ,
            Modulus = self.Modulus,
            P = self.P,
            Q = self.Q
        };

        return result;
    }
}
