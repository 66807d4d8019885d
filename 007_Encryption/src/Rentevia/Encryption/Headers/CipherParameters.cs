/*
 * Describes how header data is enciphered: algorithm name, key and block sizes, cipher and padding
 * modes, IV and MAC settings, with data-contract, XML and JSON attributes fixing their serialized
 * names. Because it is a struct, every assignment copies it, and only the static Default is
 * shared.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Rentevia.Encryption.Headers
{
    [DataContract]
    public struct CipherParameters
    {
        public CipherParameters(string algorithm, int keySize, int blockSize, CipherMode mode, PaddingMode padding, MacParameters macParameters)
            : this()
        {
            Algorithm = algorithm;
            KeySize = keySize;
            BlockSize = blockSize;
            Mode = mode;
            Padding = padding;
            MacParameters = macParameters;
        }

        /// <summary>
        /// Default uses a resolved algorithm name with key size 256, block size 4096, CBC and
        /// PKCS7. EncryptionService.SetDefaultHeaderValues can overwrite KeySize and BlockSize.
        /// </summary>
        public static CipherParameters Default = new CipherParameters(ResourceStrings.ResolveString(-1103129120), 256, 4096, CipherMode.CBC, PaddingMode.PKCS7, MacParameters.Default);

        [XmlElement("keySize")]
        [DataMember(Order = 1, Name = "keySize")]
        public int KeySize { get; set; }

        [DataMember(Order = 0, Name = "algorithm")]
        [XmlElement("algorithm")]
        public string Algorithm;

        [DataMember(Order = 2, Name = "blockSize")]
        [XmlElement("blockSize")]
        public int BlockSize { get; set; }

        /// <summary>
        /// Mode and Padding serialize to JSON as enum names rather than numbers.
        /// </summary>
        [DataMember(Order = 3, Name = "mode")]
        [XmlElement("mode")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CipherMode Mode;

        [DataMember(Order = 4, Name = "padding")]
        [XmlElement("padding")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public PaddingMode Padding;

        /// <summary>
        /// IvBytes has no DataMember or XmlElement, so the IV is serialized only through the Base64
        /// Iv property.
        /// </summary>
        public byte[] IvBytes;

        [XmlElement("iv")]
        [DataMember(Order = 4, Name = "iv")]
        public string Iv
        {
            get
            {
                // Requires IvBytes to be set, because Convert.ToBase64String throws
                // ArgumentNullException on null. The setter throws FormatException on text that is
                // not valid Base64.
                return System.Convert.ToBase64String(IvBytes);
            }
            set
            {
                IvBytes = System.Convert.FromBase64String(value);
            }
        }

        [XmlElement("mac")]
        [DataMember(Order = 5, Name = "mac")]
        public MacParameters MacParameters;
    }
}
