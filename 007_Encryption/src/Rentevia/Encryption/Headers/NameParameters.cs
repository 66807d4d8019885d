/*
 * Describes how a name is stored in a header: a flag saying whether it is encrypted, the value,
 * and an optional MAC string.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rentevia.Encryption.Headers
{
    [DataContract]
    public struct NameParameters
    {
        /// <summary>
        /// Not encrypted, with no value and no MAC.
        /// </summary>
        public static NameParameters Default = new NameParameters(false, null, null);

        [DataMember(Order = 0, Name = "encrypted")]
        [XmlAttribute("encrypted")]
        public bool Encrypted;

        /// <summary>
        /// Because EmitDefaultValue is false, a null Value or Mac is omitted from data-contract and
        /// Json.NET output.
        /// </summary>
        [DataMember(Order = 1, EmitDefaultValue = false, Name = "value")]
        [XmlElement("value")]
        public string Value;

        [DataMember(Order = 2, EmitDefaultValue = false, Name = "mac")]
        [XmlElement("mac")]
        public string Mac;

        public NameParameters(bool encrypted, string value, string mac)
        {
            this.Encrypted = encrypted;
            this.Value = value;
            this.Mac = mac;
        }

        #region XMLSerializer can't handle default paramters properly, so we use this Xml*Specified hack: http://stackoverflow.com/a/10642634

        /// <summary>
        /// Mac is written to XML only when it is non-empty, so an empty string is dropped just like
        /// null. After an XML round trip, an empty Mac therefore comes back as null.
        /// </summary>
        [XmlIgnore]
        public bool MacSpecified
        {
            get { return !String.IsNullOrEmpty(Mac); }
            set { }
        }

        #endregion
    }
}
