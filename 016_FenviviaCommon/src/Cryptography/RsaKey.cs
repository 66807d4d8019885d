namespace Fenvivia.Common.Cryptography
{
    /// <summary>
    /// Shared base for public and private keys; both hold the same RSAParameters and differ only in
    /// what they expose.
    /// </summary>
    public abstract class RsaKey : IRsaKey
    {
        /// <summary>
        /// The key size in bits.
        /// </summary>
        public const int KeySize = 4096;

        /// <summary>
        /// Whether to enables OAEP padding (true), or PKCS#1 v1.5 padding (false).
        /// </summary>
        public const bool UseOaep = true;

        /// <summary>
        /// Gets the length of the public key when serialized as byte array.
        /// </summary>
        /// <value>The length of the key.</value>
        public static int KeyLength => KeySize / 8;

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public RSAParameters Parameters { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaKey"/> class.
        /// </summary>
        public RsaKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaKey"/> class.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        public RsaKey(RSAParameters parameters)
        {
            Parameters = parameters;
        }
    }

    public class RsaPrivateKey : RsaKey
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaPrivateKey"/> class.
        /// </summary>
        public RsaPrivateKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaPrivateKey"/> class.
        /// </summary>
        /// <param name="parameters">RSA parameters.</param>
        public RsaPrivateKey(RSAParameters parameters)
            : base(parameters)
        {
        }
    
        /// <summary>
        /// Gets the public RSA key.
        /// </summary>
        /// <returns>RsaPublicKey.</returns>
        public Interfaces.IRsaPublicKey GetPublicKey()
        {
            // Keeps only modulus and exponent, so the returned key carries no private material.
            var rsaParameters = RSAUtils.ConvertPrivateToPublicKey(Parameters, KeySize);

            return new RsaPublicKey(rsaParameters);
        }
    }
    
    public class RsaPublicKey : RsaKey, Interfaces.IRsaPublicKey
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaPublicKey"/> class.
        /// </summary>
        public RsaPublicKey()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaPublicKey"/> class.
        /// </summary>
        /// <param name="parameters">RSA parameters.</param>
        public RsaPublicKey(RSAParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Fenvivia.Common.Cryptography.RsaPublicKey"/> class.
        /// </summary>
        /// <param name="pemString">Public key in RSA PEM format.</param>
        public RsaPublicKey(string pemString)
        {
            // Expects the base64 body without header and footer lines; they are added during
            // parsing.
            Parameters = RSAUtils.ConvertPemToRSAParameters(pemString, KeySize, false);
        }

        /// <summary>
        /// Converts the public key value to a string.
        /// </summary>
        /// <returns>The public key as a string.</returns>
        public string AsString()
        {
            // Produces the body without header and footer, which is the form the string
            // constructor accepts back.
            var pemString = RSAUtils.ConvertRSAParametersToPem(
                Parameters,
                KeySize,
                false,
                false
                )
                .Replace(".ENC", string.Empty);

            return pemString;
        }
    }
}
