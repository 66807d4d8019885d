/*
 * Holds a header's metadata: the name parameters and an optional dictionary of custom string
 * entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rentevia.Encryption.Headers
{
    [DataContract]
    public struct MetadataParameters
    {
        /// <summary>
        /// The default name parameters and no custom entries.
        /// </summary>
        public static MetadataParameters Default = new MetadataParameters(NameParameters.Default, null);

        [DataMember(Order = 0, Name = "name")]
        [XmlAttribute("name")]
        public NameParameters NameParameters;

        /// <summary>
        /// With EmitDefaultValue false, a null dictionary is left out of data-contract and Json.NET
        /// output.
        /// </summary>
        [DataMember(Order = 1, Name = "custom", EmitDefaultValue = false)]
        [XmlElement("custom")]
        public Dictionary<string, string> Custom;

        public MetadataParameters(NameParameters nameParameters, Dictionary<string, string> custom)
        {
            this.NameParameters = nameParameters;
            this.Custom = custom;
        }

        #region XMLSerializer can't handle default paramters properly, so we use this Xml*Specified hack: http://stackoverflow.com/a/10642634

        /// <summary>
        /// Custom is written to XML only when it holds at least one entry, so null and empty
        /// dictionaries both produce no custom element. The setter ignores values assigned during
        /// reading.
        /// </summary>
        [XmlIgnore]
        public bool CustomSpecified
        {
            get { return Custom != null && Custom.Count > 0; }
            set { }
        }

        #endregion
    }
}
