using System.Linq;
using Newtonsoft.Json;

namespace Rentevia.Core
{
	public class EncryptionAlgorithm
	{
		private string _name;

		private int _keySize;

		/// <summary>
		/// Changing Name or KeySize later changes the hash code. Do not change them while the
		/// object sits in a hashed collection.
		/// </summary>
		public EncryptionAlgorithm(string name, int keySize)
		{
			Name = name;
			KeySize = keySize;
		}

		[JsonProperty("name")]
		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
			}
		}

		[JsonProperty("keySize")]
		public int KeySize
		{
			get
			{
				return _keySize;
			}

			set
			{
				_keySize = value;
			}
		}

		/// <summary>
		/// Reads the short form of the settings, e.g. "AES256": the name, then the key size.
		/// </summary>
		public static explicit operator EncryptionAlgorithm(string value)
		{
			var name = new string(value.TakeWhile(char.IsLetter).ToArray());
			return new EncryptionAlgorithm(name, int.Parse(value.Substring(name.Length)));
		}

		protected bool Equals(EncryptionAlgorithm other)
		{
			return string.Equals(Name, other.Name) && KeySize == other.KeySize;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// For example, Name null and KeySize 256 gives 0 ^ 256 = 256.
				return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ KeySize;
			}
		}

		/*
		 * Must be set to explicitly calculate algorithm equality (type + keysize)
		 * This information is essential if TransferFolder with JSON serialized information is generated.
		 */
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An instance of a subclass never equals an instance of the base type.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((EncryptionAlgorithm)obj);
		}

		public override string ToString()
		{
			return Name + " (" + KeySize.ToString();
		}
	}
}
