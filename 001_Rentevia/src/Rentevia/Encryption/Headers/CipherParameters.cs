/*
 * Describes the cipher settings a file header stores and how they map to JSON, with a shared
 * default of 256-bit AES in CBC mode with PKCS7 padding.
 */
using Fenvivia.Common.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Rentevia.Encryption.Headers
{
	public struct CipherParameters
	{
		#region Constructor & Static Initialization

		/// <summary>
		/// Chaining to this() zero-initializes the struct first, which allows the auto-property
		/// setters to run inside the constructor.
		/// </summary>
		public CipherParameters(string algorithm, int keySize, int blockSize, CipherMode mode, PaddingMode padding, MacParameters macParameters) : this()
		{
			Algorithm = algorithm;
			KeySize = keySize;
			BlockSize = blockSize;
			Mode = mode;
			Padding = padding;
			MacParameters = macParameters;
		}

		#endregion

		#region Constants

		/// <summary>
		/// This static field is mutable rather than readonly, so SetDefaultHeaderValues called on
		/// it changes the shared default itself and not a copy.
		/// </summary>
		public static CipherParameters Default = new CipherParameters("AES", 256, 4096, CipherMode.CBC, PaddingMode.PKCS7, MacParameters.Default);

		#endregion

		#region Public Methods

		public bool IsValid()
		{
			// IvBytes must be set; Default has no IV, so it is not valid until one is assigned.
			return BlockSize > 0 && KeySize > 0 && IvBytes != null && Algorithm != null;
		}

		//Since the KeySize and the BlockSize are not known at compile time, this method assigns them. most of the time they should be set to their default value.
		public void SetDefaultHeaderValues(int keySize, int blockSize)
		{
			KeySize = keySize;
			BlockSize = blockSize;
		}

		public override string ToString()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}

		#endregion

		#region Public Fields

		[JsonProperty("algorithm")]
		public string Algorithm;

		[JsonProperty("keySize")]
		public int KeySize { get; set; }

		[JsonProperty("blockSize")]
		public int BlockSize { get; set; }
		
		[JsonIgnore]
		public byte[] IvBytes;

		[JsonProperty("mac")]
		public MacParameters MacParameters;

		[JsonConverter(typeof(StringEnumConverter))]
		[JsonProperty("mode")]
		public CipherMode Mode;

		[JsonConverter(typeof(StringEnumConverter))]
		[JsonProperty("padding")]
		public PaddingMode Padding;

		/// <summary>
		/// JSON carries the IV as Base64 through this property while IvBytes itself is ignored.
		/// Reading it while IvBytes is null throws, because ToBase64String rejects null.
		/// </summary>
		[JsonProperty("iv")]
		public string Iv
		{
			get { return Convert.ToBase64String(IvBytes); }
			set { IvBytes = Convert.FromBase64String(value); }
		}

		#endregion
	}
}
