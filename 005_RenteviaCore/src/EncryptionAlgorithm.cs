namespace Rentevia.Core
{
    using Newtonsoft.Json;

    public class EncryptionAlgorithm
    {
        public EncryptionAlgorithm(string name, int keySize)
        {
            this.Name = name;
            this.KeySize = keySize;
        }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("keySize")]
        public int KeySize { get; set; }

        protected bool Equals(EncryptionAlgorithm other)
        {
            // Names compare ordinally and case-sensitively, so "AES" and "aes" with the same key
            // size are different algorithms.
            return string.Equals(this.Name, other.Name) && this.KeySize == other.KeySize;
        }

        public override int GetHashCode()
        {
            // Must stay consistent with Equals: both use only Name and KeySize, so equal instances
            // always share a hash.
            return (this.Name != null ? this.Name.GetHashCode() : 0) * 397 ^ this.KeySize;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match, so a subclass instance is never equal to a base instance with the
            // same values.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((EncryptionAlgorithm)obj);
        }

        public override string ToString()
        {
            return this.Name + ":" + this.KeySize;
        }
    }
}
