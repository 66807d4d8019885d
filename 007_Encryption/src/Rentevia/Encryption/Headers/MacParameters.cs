/*
 * Describes the MAC settings carried in a header: an enabled flag, two integers named bytes and
 * step, and a useDataKey flag. The DataMember names and order shape data-contract and Json.NET
 * output, while the XmlAttribute names shape XmlSerializer output.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rentevia.Encryption.Headers
{
    [DataContract]
    public struct MacParameters
    {
        /// <summary>
        /// Disabled with zero values; through the Specified properties it serializes to XML as the
        /// enabled attribute alone.
        /// </summary>
        public static MacParameters Default = new MacParameters(false, 0, 0, false);

        [DataMember(Order = 0, Name = "enabled")]
        [XmlAttribute("enabled")]
        public bool Enabled;

        [DataMember(Order = 1, Name = "bytes")]
        [XmlAttribute("bytes")]
        public int Bytes;

        [DataMember(Order = 2, Name = "step")]
        [XmlAttribute("step")]
        public int Step;

        [DataMember(Order = 3, Name = "useDataKey")]
        [XmlAttribute("useDataKey")]
        public bool UseDataKey;

        public MacParameters(bool enabled, int bytes, int step, bool useDataKey)
        {
            this.Enabled = enabled;
            this.Bytes = bytes;
            this.Step = step;
            this.UseDataKey = useDataKey;
        }

        #region XMLSerializer can't handle default paramters properly, so we use this Xml*Specified hack: http://stackoverflow.com/a/10642634

        /// <summary>
        /// XmlSerializer writes a member only when its matching Specified property is true, so
        /// bytes, step and useDataKey appear in XML only when Enabled is true. The empty setters
        /// discard whatever the serializer assigns while reading.
        /// </summary>
        [XmlIgnore]
        public bool BytesSpecified
        {
            get { return Enabled; }
            set { }
        }

        [XmlIgnore]
        public bool StepSpecified
        {
            get { return Enabled; }
            set { }
        }

        [XmlIgnore]
        public bool UseDataKeySpecified
        {
            get { return Enabled; }
            set { }
        }

        #endregion
    }
}
