/*
 * Provides the program's cryptography entry point: it builds AES and RSA keys and their wrapped
 * forms, creates CBC/PKCS7 crypto providers, derives passphrase keys with PBKDF2, reads and
 * creates file headers, and decides whether paths and names are encrypted. Most methods hand
 * straight to key, header and provider factories, while CreateKeys chains them into a complete key
 * set. Filename encoding and decoding go through the shared FilenameCipher instance, with the key
 * holder chosen from a header's file key list. The static path checks look only at extensions and
 * at whether a folder's header file exists.
 */
using Rentevia.Core;
using Rentevia.Encryption.Headers;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Cryptography.Interfaces;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Rentevia.Core.Encryption;
using Rentevia.Core.IEncryption.IKeys;
using Rentevia.Core.UserManagement;
using Rentevia.Encryption.Keys;
using Rentevia.Desktop.IO;

namespace Rentevia.Encryption
{
	public partial class EncryptionService : IEncryptionService
	{
		#region Constructor & Static Initialization

		[Obsolete("Only ServicesHolder is allowed to instantiate this class.")]
		public EncryptionService()
		{


		}


		public const string DecryptedFolderSuffix = "_decrypted";
		public const string EncryptedFolderSuffix = "_encrypted";


		#endregion

		#region Public Methods

		public IEncryptedAesKey GetEncryptedAesKey(string value)
		{
			// A null value yields null rather than a key object, so callers can pass optional
			// stored values straight through.
			if (value == null)
			{
				return null;
			}

			return new EncryptedAesKey(value);
		}

		public IEncryptedAesKey CreateEncryptedAesKey(IRsaPublicKey publicKey, IAesKey key)
		{
			return new EncryptedAesKey(CryptoServiceProviderFactory.Create(publicKey), key);
		}

		/// <summary>
		/// The key is wrapped with another AES key using the same CBC/PKCS7 settings that
		/// GetAesCryptoProvider uses.
		/// </summary>
		public IEncryptedAesKey CreateEncryptedAesKey(IAesKey encryptionKey, IAesKey key)
		{
			return new EncryptedAesKey(CryptoServiceProviderFactory.Create(encryptionKey, CipherMode.CBC, PaddingMode.PKCS7), key);
		}

		public IEncryptedAesKey CreateEncryptedAesKey(ISecCryptoServiceProvider crypto)
		{
			return EncryptedAesKey.Create(crypto);
		}

		public IEncryptedAesKey CreateEncryptedAesKey(ISecCryptoServiceProvider crypto, IAesKey key)
		{
			return new EncryptedAesKey(crypto, key);
		}

		public IAesKey CreateAesKey()
		{
			return AesKey.Create();
		}

		public ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key)
		{
			return CryptoServiceProviderFactory.Create(key, CipherMode.CBC, PaddingMode.PKCS7);
		}

		public ISecRsaCryptoServiceProvider GetRsaCryptoProvider(IRsaPrivateKey rsaKey)
		{
			return CryptoServiceProviderFactory.Create(rsaKey);
		}

		/// <summary>
		/// The key comes from GetAesKey, so the same passphrase, salt and iteration count always
		/// give a provider with the same key.
		/// </summary>
		public ISecAesCryptoServiceProvider GetAesCryptoProvider(string passphrase, byte[] salt, int kdfIterations)
		{
			return CryptoServiceProviderFactory.Create(GetAesKey(passphrase, salt, kdfIterations), CipherMode.CBC, PaddingMode.PKCS7);
		}

		public IEncryptedRsaPrivateKey GetRsaPrivateKey(string value)
		{
			return new EncryptedRsaPrivateKey(value);
		}

		public IRsaPublicKey GetRsaPublicKey(string deserializedRsaPublickey)
		{
			return new RsaPublicKey(deserializedRsaPublickey);
		}

		public IHeader CreateHeader(IUser user, IHeader header, bool newFileKey)
		{
			return Header.Create(user, header, newFileKey);
		}

		public IHeader CreateHeader(IUser user)
		{
			return Header.Create(user);
		}

		public IHeader GetHeader(string path, FileStream stream)
		{
			return Header.Get(path, stream, true);
		}

		public IRawHeader CreateRawHeader(FileStream stream)
		{
			return new RawHeader(stream, true);
		}

		public uint GetOverhead(IRawHeader lengths)
		{
			return Header.GetOverhead(lengths);
		}

		public int GetMinHeaderLength()
		{
			return Header.MinHeaderLength;
		}

		public IAesKey GetAesKey(byte[] keyBytes)
		{
			return new AesKey(keyBytes);
		}

		public IAesKey GetAesKey(string passphrase, byte[] salt, int kdfIterations)
		{
			// PBKDF2 with HMAC-SHA512 over the UTF-8 passphrase; changing the hash, the encoding
			// or the iteration count changes every derived key, so data encrypted under the old
			// key could no longer be opened.
			var pbkdf2 = new SecRfc2898DeriveBytes(HMAC.SHA512, Encoding.UTF8.GetBytes(passphrase), salt, kdfIterations);
			// Asks for twice AesKey.DefaultKeyLength bytes, and AesKey receives all of them as its
			// key material.
			var keyBytes = pbkdf2.GetBytes(2 * AesKey.DefaultKeyLength);
			return new AesKey(keyBytes);
		}

		public ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] ivec, CipherMode cipherMode, PaddingMode paddingMode)
		{
			var provider = CryptoServiceProviderFactory.Create(key, cipherMode, paddingMode);
			// The IV is assigned after Create, so the caller's IV is the one this provider uses.
			provider.Iv = ivec;
			return provider;
		}

		/// <summary>
		/// Builds keys in a fixed order because each step needs the one before: the RSA private key
		/// is generated and wrapped with aesKey, its public key is read back, and a new AES key is
		/// wrapped with that public key. The token is checked between steps, so cancelling throws
		/// OperationCanceledException and no partial tuple is returned.
		/// </summary>
		public KeyTuple CreateKeys(IAesKey aesKey, CancellationToken cancellationToken)
		{
			var keyCryptoProvider = GetAesCryptoProvider(aesKey);

			var result = new KeyTuple();

			cancellationToken.ThrowIfCancellationRequested();
			result.EncryptedPrivateKey = EncryptedRsaPrivateKey.Create(keyCryptoProvider);

			cancellationToken.ThrowIfCancellationRequested();
			result.PublicKey = result.EncryptedPrivateKey.GetPublicKey();

			cancellationToken.ThrowIfCancellationRequested();
			result.EncryptedAesKey = EncryptedAesKey.Create(CryptoServiceProviderFactory.Create((IRsaKey)result.PublicKey));

			cancellationToken.ThrowIfCancellationRequested();
			// With the cache feature on, a wrapping key that is itself wrapped by aesKey protects
			// the key dictionary; with it off, the dictionary is empty but never null.
			if (Flags.IsAesKeyCacheFeatureEnabled)
			{
				result.EncryptedWrappingKey = EncryptedAesKey.Create(keyCryptoProvider);

				cancellationToken.ThrowIfCancellationRequested();
				var wrappingKeyCryptoProvider = GetAesCryptoProvider(result.EncryptedWrappingKey);

				cancellationToken.ThrowIfCancellationRequested();
				// The FILENAME entry holds the same key bytes as result.EncryptedAesKey, rewrapped
				// under the wrapping key, while GROUP_MEMBERSHIP gets a newly created key.
				result.EncryptedKeys = new KeyDictionary
				{
					{ KeyType.FILENAME, new EncryptedAesKey(wrappingKeyCryptoProvider, result.EncryptedAesKey.Bytes) },
					{ KeyType.GROUP_MEMBERSHIP, EncryptedAesKey.Create(wrappingKeyCryptoProvider) }
				};
			}
			else
			{
				result.EncryptedKeys = new KeyDictionary();
			}

			return result;
		}

		public byte[] CreateProtectionSalt()
		{
			// The result is the 10-byte UTF-8 prefix followed by 24 random bytes, which makes 34
			// bytes in all.
			var salt = Fenvivia.Common.Cryptography.Random.GetBytes(24);
			var aesName = Encoding.UTF8.GetBytes("protectAes"); // Do not change! Salts would no longer match. Required for backwards compatibility.

			var result = new byte[salt.Length + aesName.Length];

			aesName.CopyTo(result, 0);
			salt.CopyTo(result, aesName.Length);

			return result;
		}

		public string GetProtectionHash(string passphrase, byte[] salt, int kdfIterations)
		{
			var pbkdf2 = new SecRfc2898DeriveBytes(HMAC.SHA512, Encoding.UTF8.GetBytes(passphrase), salt, kdfIterations);
			// Uses the same PBKDF2-SHA512 as GetAesKey but takes 64 bytes and returns them as
			// Base64, which is an 88-character string.
			return Convert.ToBase64String(pbkdf2.GetBytes(64));
		}

		public void SetDefaultHeaderValues(int keySize, int blockSize)
		{
			// Changes the shared static CipherParameters.Default in place, so every later use of
			// the default sees the new sizes.
			CipherParameters.Default.SetDefaultHeaderValues(keySize, blockSize);
		}

		public IKeyHolder GetFilenameKeyHolder(IUser user, IHeader header)
		{
			// Filename encryption uses the same key holder that owns the header's file keys.
			return GetSingleKeyHolder(user, header);
		}

		public IKeyHolder GetSingleKeyHolder(IUser user, IHeader header)
		{
			return GetSingleKeyHolder(user, header.EncryptedFileKeys);
		}

		public IKeyHolder GetSingleKeyHolder(IUser user, List<IEncryptedAesKeyWithKeyHolderAndType> encryptedFileKeys)
		{
			var keyHolderIds = encryptedFileKeys.Select(s => s.KeyHolderId).ToList();
			return GetSingleKeyHolder(user, keyHolderIds);
		}

		public IKeyHolder GetSingleKeyHolder(IUser user, List<IKeyHolder> keyHolders)
		{
			var keyHolderIds = keyHolders.Select(s => s.Id).ToList();
			return GetSingleKeyHolder(user, keyHolderIds);
		}

		/// <summary>
		/// A single id is looked up directly among the user's key holders and gives null when
		/// absent. Any other count, including zero, is hashed into an ad-hoc group id and resolved
		/// through FindAdHocGroup.
		/// </summary>
		public IKeyHolder GetSingleKeyHolder(IUser user, List<string> keyHolderIds)
		{
			if (keyHolderIds.Count == 1) //user or registered ad-hoc group - we can search for the userId or the ad-hoc group hash in all existing key holders.
			{
				var keyHolderId = keyHolderIds[0];
				return user.KeyHolders.FirstOrDefault(x => x.Id == keyHolderId);
			}

			//not registered ad-hoc groups 
			var adHoGroupHash = UserManagementService.CalculateAdHocGroupHashWithKeyHolderIds(keyHolderIds);
			return user.FindAdHocGroup(adHoGroupHash);
		}

		public string EncodeName(string name, IUser user, IHeader header)
		{
			// Encoding targets the one key holder chosen from the header. Decoding instead tries
			// the user's key holders, because the encoded name carries only a one-byte key tag.
			return FilenameCipher.Current.EncodeName(GetFilenameKeyHolder(user, header), name);
		}

		public string DecodeName(string name, IUser user)
		{
			return FilenameCipher.Current.DecodeName(name, user);
		}

		public bool IsEncryptedString(string s)
		{
			// Strings that are not Base4K fail at once. The decoded bytes must exceed 7, covering
			// the tag, the key tag and the 5-byte MAC plus at least one ciphertext byte, and the
			// first byte must equal FilenameCipher.Tag (1).
			if (s.IsBase4KString())
			{
				var raw = s.FromBase4KString();
				if (raw.Length > 7) //See the `FilenameCipher` => MIN LENGTH!
				{
					return raw[0] == 1;
				}
			}

			return false;
		}

		public void InvalidateHeaderCaches()
		{
			// Clears both filename caches and the header cache, whereas the path overload below
			// removes only one header entry and leaves cached names in place.
			FilenameCipher.Current.Invalidate();
			HeaderCache.Current.Invalidate();
		}

		public void InvalidateHeaderCaches(string physicalPath)
		{
			HeaderCache.Current.Remove(physicalPath);
		}

		public ISecAesCryptoServiceProvider GetAesCryptoProvider(IAesKey key, byte[] iv)
		{
			var provider = CryptoServiceProviderFactory.Create(key, CipherMode.CBC, PaddingMode.PKCS7);
			provider.Iv = iv;
			return provider;
		}

		#endregion

		public static bool IsEncryptedItem(string path)
		{
			var info = File.GetFileSystemEntryInfo(path);
			// A path with no file-system entry counts as not encrypted instead of throwing.
			return info != null && IsEncryptedItem(info);
		}

		public static bool IsEncryptedItem(FileSystemEntryInfo info)
		{
			// Directories are judged by their header file and files only by their extension, so a
			// file's content is never read here.
			return info.IsDirectory ? IsEncryptedFolder(info.FullPath) : IsEncryptedFile(info.FullPath);
		}

		public static bool IsEncryptedFile(string path)
		{
			return FilenameHelper.HasRenteviaExtension(path);
		}

		//Checks if this is a folder with content (the content file must exist).
		public static bool IsEncryptedFolder(string path)
		{
			return File.Exists(FilenameHelper.AddRenteviaHeaderFilename(path));
		}

		public bool IsEncryptedParent(string path)
		{
			// Checks the directory that contains path, not path itself.
			return IsEncryptedFolder(Path.GetDirectoryName(path));
		}

		public bool IsEncryptedFilename(string filename)
		{
			// Affixes are stripped first so that only the Base4K name body is tested.
			return IsEncryptedString(FilenameHelper.RemoveRenteviaAffixesIfRequired(filename));
		}
	}
}
