/*
 * Encrypts and decrypts file and folder names so that each encrypted name records, in its leading
 * bytes, which keys might open it. Encoding writes a tag byte, a one-byte key tag, a truncated
 * HMAC of the plain name and a two-pass AES-CFB ciphertext, then renders the bytes as a Base4K
 * string. Decoding reverses this by trying every user key whose tag matches. Both directions go
 * through process-wide caches held by the single Current instance, which Invalidate clears.
 * PerformCipher and its byte transforms must stay exact mirrors of each other, or names already
 * stored stop decoding.
 */
using Rentevia.Core;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rentevia.Core.IEncryption.IKeys;

namespace Rentevia.Encryption
{
	public class FilenameCipher
	{
		/// <summary>
		/// Keyed by the encoded name only, so a cached result is returned to any user who asks for
		/// that name next.
		/// </summary>
		private static readonly KeyValueCache<string> DecodedNames = CacheFactory.CreateKeyValueCache<string>(new CacheConfiguration { Name = "DecodedFileNames" });

		/// <summary>
		/// Keyed by key holder id and plain name, because the same name encodes differently for
		/// each key holder.
		/// </summary>
		private static readonly KeyValueCache<string> EncodedNames = CacheFactory.CreateKeyValueCache<string>(new CacheConfiguration { Name = "EncodedFileNames" });

		private static readonly FilenameCipher instance = new FilenameCipher();

		public static FilenameCipher Current
		{
			get { return instance; }
		}

		private FilenameCipher()
		{

		}

		#region Constants

		//-----------------------------
		//|   X   |   X  | >=5 | REST |
		//|Version|TagHP | MAC |CtXtHP|
		//-----------------------------
		public const int TagOffset = 0x00;
		public const byte Tag = 0x01;
		public const int KeyHolderIdHashOffset = 0x01;
		public const int MacOffset = 0x02;
		public const int MacLength = 5;
		public const int CiphertextOffset = 0x07;

		#endregion

		#region Private Methods

		/// <summary>
		/// The tag is only one byte, so several key holders can share it; every match is returned
		/// for DecodeNameInternal to try in turn.
		/// </summary>
		private List<IAesKey> GetKeysWithTag(IUser user, byte tagValue)
		{
			var keys = new List<IAesKey>();
			foreach (var keyHolder in user.KeyHolders)
			{
				var keyTag = GetKeySpecificTag(Encoding.UTF8.GetBytes(keyHolder.Id));

				if (keyTag == tagValue)
				{
					keys.Add(keyHolder.EncryptedAesKey);
				}
			}

			return keys;
		}

		#endregion

		#region Public Methods

		public string EncodeName(IKeyHolder keyHolder, string name)
		{
			var cacheKey = CacheKey.From(keyHolder.Id, name);
			string encryptedName;
			if (!EncodedNames.TryGetValue(cacheKey, out encryptedName))
			{
				encryptedName = EncodeNameInternal(keyHolder, name);
				EncodedNames.AddOrUpdate(cacheKey, encryptedName);
			}

			return encryptedName;
		}

		private string EncodeNameInternal(IKeyHolder keyHolder, string filename)
		{
			var name = Encoding.UTF8.GetBytes(filename);

			var stream = new MemoryStream();
			stream.WriteByte(Tag);

			var keyTag = GetKeySpecificTag(Encoding.UTF8.GetBytes(keyHolder.Id));
			stream.WriteByte(keyTag);

			// The first 5 bytes of HMAC-SHA256 over the plain UTF-8 name serve as the integrity
			// check and, through PerformCipher, as the seed of the IVs. As a result, equal names
			// under the same key always encode to the same string.
			var mac = CommonUtils.CopyByteArrayTo(HashUtils.ComputeHash(HMAC.SHA256, name, keyHolder.EncryptedAesKey.ForHashing), 0, MacLength);
			stream.Write(mac, 0, mac.Length);

			var ciphertext = PerformCipher(name, keyHolder.EncryptedAesKey, mac, CryptoStreamMode.Write);
			stream.Write(ciphertext, 0, ciphertext.Length);

			return stream.ToArray().ToBase4KString();
		}

		public string DecodeName(string name, IUser user)
		{
			string decodedName;
			if (!DecodedNames.TryGetValue(name, out decodedName))
			{
				decodedName = DecodeNameInternal(name, user);

				// Decoded names are sanitized before caching: invalid characters become '_' and
				// trailing spaces and dots are trimmed, so the cached result can serve as a path
				// segment.
				if (Path.HasInvalidFilenameChars(decodedName))
				{
					decodedName = Path.ReplaceInvalidFilenameChars(decodedName, '_');
				}

				decodedName = decodedName.TrimEnd(' ', '.');
				DecodedNames.AddOrUpdate(name, decodedName);
			}

			return decodedName;
		}

		private string DecodeNameInternal(string name, IUser user)
		{
			if (!name.IsBase4KString())
			{
				throw new InvalidEncryptedFilenameException("The following name is invalid: " + name);
			}

			var rawData = name.FromBase4KString();
			if (rawData[TagOffset] != Tag)
			{
				throw new InvalidEncryptedFilenameException("The following name is invalid: " + name);
			}

			// Fields are read at the fixed offsets of the layout above, and the ciphertext is
			// everything from offset 7 to the end.
			var keyTag = rawData[KeyHolderIdHashOffset];
			var mac = CommonUtils.CopyByteArrayTo(rawData, MacOffset, MacLength);
			var cipherText = CommonUtils.CopyByteArrayTo(rawData, CiphertextOffset, rawData.Length - CiphertextOffset);

			var keys = GetKeysWithTag(user, keyTag);
			if (keys.Count == 0)
			{
				throw new FilenameDecryptionFailedException();
			}

			// A SecCryptoException from any key except the last moves on to the next key; on the
			// last key it is rethrown.
			for (var i = 0; i < keys.Count; i++)
			{
				try
				{
					var key = keys[i];

					var decodedName = PerformCipher(cipherText, key, mac, CryptoStreamMode.Read);
					var calculatedMac = CommonUtils.CopyByteArrayTo(HashUtils.ComputeHash(HMAC.SHA256, decodedName, key.ForHashing), 0, MacLength);

					// The MAC is recomputed over the decrypted bytes and compared in constant
					// time; a match shows that this key was the one used.
					if (HashUtils.ConstantTimeCompare(mac, calculatedMac))
					{
						return Encoding.UTF8.GetString(decodedName, 0, decodedName.Length);
					}

					if (Configuration.DisableFilenameEncryptionIntegrity)
					{
						var decoded = decodedName.GetUtf8EncodedBytes();
						if (decoded.Length > 0)
						{
							return Encoding.UTF8.GetString(decoded, 0, decoded.Length);
						}
						throw new InvalidFilenameMacException();
					}

					throw new InvalidFilenameMacException();
				}
				catch (SecCryptoException)
				{
					if (i == keys.Count - 1)
					{
						throw;
					}
				}
			}

			throw new FilenameDecryptionFailedException();
		}

		#endregion

		public void Invalidate()
		{
			DecodedNames.Reset();
			EncodedNames.Reset();
		}

		#region Utilities

		private byte[] DeriveKeyTail(IAesKey key, byte[] tail)
		{
			return CommonUtils.CopyByteArrayTo(HashUtils.ComputeHash(HMAC.SHA256, tail, key.ForHashing), 0, 16);
		}

		private byte[] PerformCipher(byte[] message, IAesKey key, byte[] mac, CryptoStreamMode mode)
		{
			// The key tail is 16 bytes of HMAC-SHA256 over the MAC and is folded to 64 bits. The
			// two passes use that value and that value plus one as IV inputs.
			var keytail = DeriveKeyTail(key, mac);
			var iv = Hash64(keytail);
			var ivPlusOne = iv + 1;

			var provider = CryptoServiceProviderFactory.Create(key, CipherMode.CFB, PaddingMode.None);

			// Decryption undoes the encryption steps in reverse order: decrypt with iv+1,
			// unshuffle, flip, decrypt with iv, then unshuffle again.
			if (mode == CryptoStreamMode.Read) //If we want to decrypt, this is the other way around...
			{
				//First phase...
				try
				{
					provider.Iv = HashUtils.SetIVec(keytail, ivPlusOne, key.ForEncryption);
					message = provider.Decrypt(message);
				}
				catch (SecCryptoException)
				{
					message = provider.Decrypt(message);
				}
				UnshuffleBytes(message);
				FlipBytes(message);

				//Second phase...
				try
				{
					provider.Iv = HashUtils.SetIVec(keytail, iv, key.ForEncryption);
					message = provider.Decrypt(message);
				}
				catch (SecCryptoException)
				{
					message = provider.Decrypt(message);
				}
				UnshuffleBytes(message);

				return message;
			}

			// Encryption runs shuffle, encrypt with iv, flip, shuffle, then encrypt with iv+1.
			ShuffleBytes(message);

			try
			{
				provider.Iv = HashUtils.SetIVec(keytail, iv, key.ForEncryption);
				message = provider.Encrypt(message);
			}
			catch (SecCryptoException)
			{
				message = provider.Encrypt(message);
			}
			FlipBytes(message);
			ShuffleBytes(message);
			try
			{
				provider.Iv = HashUtils.SetIVec(keytail, ivPlusOne, key.ForEncryption);
				return provider.Encrypt(message);
			}
			catch (SecCryptoException)
			{
				return provider.Encrypt(message);
			}
		}

		/// <summary>
		/// Reverses the array in place in 64-byte chunks; for 70 bytes, bytes 0–63 are reversed and
		/// bytes 64–69 are reversed separately. Applying it twice restores the input, which is why
		/// decryption reuses it unchanged.
		/// </summary>
		private void FlipBytes(byte[] message)
		{
			var right = new byte[64];
			var tmp = 0;
			var remainingSize = message.Length;
			var offset = 0;
			while (remainingSize > 0)
			{
				tmp = Math.Min(right.Length, remainingSize);
				for (var i = 0; i < tmp; i++)
				{
					right[i] = message[tmp + offset - (i + 1)];
				}
				CommonUtils.CopyByteArrayTo(right, 0, tmp, message, offset);
				remainingSize -= tmp;
				offset += tmp;
			}
		}

		private void ShuffleBytes(byte[] message)
		{
			// Turns each byte into the XOR of itself and all earlier bytes, so [1,2,4] becomes
			// [1,3,7].
			for (var i = 0; i < message.Length - 1; i++)
			{
				message[i + 1] ^= message[i];
			}
		}

		private void UnshuffleBytes(byte[] message)
		{
			// Must run from the end so that each byte is XORed with the still-shuffled byte before
			// it: [1,3,7] gives 7^3=4, then 3^1=2, which restores [1,2,4].
			for (var i = message.Length - 1; i > 0; i--)
			{
				message[i] ^= message[i - 1];
			}
		}

		#endregion

		#region Hashing

		private static byte GetKeySpecificTag(byte[] value)
		{
			// Reduces a value to one byte by XOR-folding its 64-bit hash down to 32, then 16, then
			// 8 bits.
			var result = FoldTo8(FoldTo16(FoldTo32(Hash64(value))));
			return result;
		}

		private static ulong Hash64(byte[] arg)
		{
			// XORs the input bytes into an 8-byte buffer by position modulo 8, then reads the
			// buffer as a big-endian ulong.
			var result = new byte[8];

			for (var i = 0; i < arg.Length - 1; ++i)
			{
				result[i % 8] ^= arg[i];
			}

			ulong r = result[0];
			for (var i = 1; i < 8; ++i)
			{
				r = (r << 8) | result[i];
			}

			return r;
		}

		private static uint FoldTo32(ulong value)
		{
			return (uint)((value >> 32) ^ (value & 0xffffffff));
		}

		private static ushort FoldTo16(uint value)
		{
			return (ushort)((value >> 16) ^ (value & 0xffff));
		}

		private static byte FoldTo8(ushort value)
		{
			// XORs the high and low bytes together; for example 0x1234 gives 0x12 ^ 0x34 = 0x26.
			return (byte)((value >> 8) ^ (value & 0xff));
		}
		#endregion
	}
}
