namespace Rentevia.Core.UserManagement.Domain
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;

	using Rentevia.Core.Encryption;
	using Rentevia.Core.IEncryption.IKeys;
	using Rentevia.Core.KeyServer.Json;

	using Fenvivia.Common;
	using Fenvivia.Common.Analytics;
	using Fenvivia.Common.Cryptography;
	using Fenvivia.Common.Cryptography.Interfaces;
	using Fenvivia.Common.Logging;

	/// <summary>
	/// Common base for organizations, users and groups: holds the RSA key pair, the AES key, an
	/// optional wrapping key and further keys wrapped by it.
	/// </summary>
	public abstract class KeyHolder : IKeyHolder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IRsaPublicKey _publicKey;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IEncryptedRsaPrivateKey _encryptedPrivateKey;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IEncryptedAesKey _encryptedAesKey;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IEncryptedAesKey _encryptedWrappingKey;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private KeyDictionary _encryptedKeys;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IEncryptionService _encryptionService;

		[Obsolete("Only used for tests")]
		protected KeyHolder()
		{
		}

		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="ksKeyHolder">KeyServer Object implementing the `IKeysJsonKeyHolder` interface.</param>
		/// <param name="instanceStore">Current object structure for reference preserving JSON deserialization.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="System.ArgumentNullException">Throws if mandatory parameter is null.</exception>
		/// <exception cref="System.ArgumentException">Throws if parameter is not formatted according specification.</exception>
		internal KeyHolder(KeyServerKeyHolder ksKeyHolder, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
		{
			if (ksKeyHolder == null)
			{
				throw new ArgumentNullException("ksKeyHolder");
			}

			if (encryptionService == null)
			{
				throw new ArgumentNullException("encryptionService");
			}

			this.Id = ksKeyHolder.Id;
			this.EncryptionService = encryptionService;

			// Registered before any key is parsed so that reference-preserving deserialization
			// sees this instance even when the user key is expired below.
			instanceStore[ksKeyHolder] = this;

			// For a user whose key has expired, all keys are skipped and EncryptedKeys stays null,
			// so code using EncryptedKeys or Unlocked must tolerate that.
			if (ksKeyHolder.IsUser && ((KeyServerUser)ksKeyHolder).KeyExpired == true)
			{
				return;
			}

			if (!string.IsNullOrWhiteSpace(ksKeyHolder.PublicKey))
			{
				this.PublicKey = encryptionService.GetRsaPublicKey(ksKeyHolder.PublicKey);
			}
			if (!string.IsNullOrWhiteSpace(ksKeyHolder.EncryptedPrivateKey))
			{
				this.EncryptedPrivateKey = encryptionService.GetRsaPrivateKey(ksKeyHolder.EncryptedPrivateKey);
			}
			if (!string.IsNullOrWhiteSpace(ksKeyHolder.EncryptedAesKey))
			{
				this.EncryptedAesKey = encryptionService.GetEncryptedAesKey(ksKeyHolder.EncryptedAesKey);
			}
			if (!string.IsNullOrWhiteSpace(ksKeyHolder.EncryptedWrappingKey))
			{
				this.EncryptedWrappingKey = encryptionService.GetEncryptedAesKey(ksKeyHolder.EncryptedWrappingKey);
			}

			this.EncryptedKeys = ksKeyHolder.EncryptedKeys != null ? new KeyDictionary(ksKeyHolder.EncryptedKeys) : new KeyDictionary();
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		public string Id
		{
			get
			{
				return this._id;
			}

			set
			{
				this._id = value;
			}
		}

		/// <summary>
		/// Gets or sets the public key.
		/// </summary>
		public IRsaPublicKey PublicKey
		{
			get
			{
				return this._publicKey;
			}

			set
			{
				this._publicKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the encrypted private key.
		/// </summary>
		public IEncryptedRsaPrivateKey EncryptedPrivateKey
		{
			get
			{
				return this._encryptedPrivateKey;
			}

			set
			{
				this._encryptedPrivateKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the encrypted AES key.
		/// </summary>
		public IEncryptedAesKey EncryptedAesKey
		{
			get
			{
				return this._encryptedAesKey;
			}

			set
			{
				this._encryptedAesKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the encrypted wrapping key.
		/// </summary>
		public IEncryptedAesKey EncryptedWrappingKey
		{
			get
			{
				return this._encryptedWrappingKey;
			}

			set
			{
				this._encryptedWrappingKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the encrypted keys.
		/// </summary>
		public KeyDictionary EncryptedKeys
		{
			get
			{
				return this._encryptedKeys;
			}

			set
			{
				this._encryptedKeys = value;
			}
		}

		/// <summary>
		/// A short text of this holder for the log: its kind and id.
		/// </summary>
		public string Description => this.ToString();

		/// <summary>
		/// What the log shows of this holder to match it with the holders of a file's keys: its id.
		/// </summary>
		public string FingerPrint => this.Id;

		public bool Unlocked
		{
			get
			{
				// Unlocked needs the private key and the AES key to be unlocked; the wrapping key
				// counts only when present, and every entry in EncryptedKeys must be unlocked.
				return !(this.EncryptedPrivateKey == null || !this.EncryptedPrivateKey.Unlocked ||
						 this.EncryptedAesKey == null || !this.EncryptedAesKey.Unlocked ||
						 this.EncryptedWrappingKey != null && !this.EncryptedWrappingKey.Unlocked ||
						 !this.EncryptedKeys.Values.All(encryptedKey => encryptedKey.Unlocked));
			}
		}

		/// <summary>
		/// Gets or sets the encryption service.
		/// </summary>
		internal IEncryptionService EncryptionService
		{
			get
			{
				return this._encryptionService;
			}

			set
			{
				this._encryptionService = value;
			}
		}

		/// <summary>
		/// Prepares merging novel keyholder instance with this one by filling the encrypted keys of the new with information of the local ones, if no novel information is present.
		/// </summary>
		/// <param name="newKeyHolder">The new `IKeyHolder` instance.</param>
		/// <param name="token">The cancellationToken.</param>
		public void PrepareMerge(IKeyHolder newKeyHolder, CancellationToken token)
		{
			// Already decrypted bytes are copied into the refreshed instance so it does not have
			// to be unlocked again; a null on either side leaves the new key untouched.
			if (newKeyHolder.EncryptedAesKey != null && this.EncryptedAesKey != null)
			{
				newKeyHolder.EncryptedAesKey.Bytes = this.EncryptedAesKey.Bytes;
			}

			if (newKeyHolder.EncryptedWrappingKey != null && this.EncryptedWrappingKey != null)
			{
				newKeyHolder.EncryptedWrappingKey.Bytes = this.EncryptedWrappingKey.Bytes;
			}

			if (newKeyHolder.EncryptedKeys == null || this.EncryptedKeys == null)
			{
				return;
			}

			foreach (var encryptedKey in newKeyHolder.EncryptedKeys)
			{
				if (this.EncryptedKeys.ContainsKey(encryptedKey.Key))
				{
					encryptedKey.Value.Bytes = this.EncryptedKeys[encryptedKey.Key].Bytes;
				}
				else
				{
					// A key that exists only in the new holder is decrypted with the local
					// wrapping key, which must itself be unlocked beforehand.
					token.ThrowIfCancellationRequested();
					encryptedKey.Value.Unlock(this.EncryptionService.GetAesCryptoProvider(this.EncryptedWrappingKey), token);
				}
			}
		}

		/// <summary>
		/// Unlocks this keyholder with given aesCrypto.
		/// </summary>
		/// <param name="aesCrypto">Decrypted AES Crypto-Provider.</param>
		/// <param name="token">The cancellationToken.</param>
		public virtual void Unlock(ISecAesCryptoServiceProvider aesCrypto, CancellationToken token)
		{
			// The private key is always unlocked first, because both the filename key shortcut and
			// the RSA fallback below depend on this holder being usable.
			this.EncryptedPrivateKey.Unlock(aesCrypto, token);

			if (this.EncryptedWrappingKey != null)
			{
				token.ThrowIfCancellationRequested();
				this.EncryptedWrappingKey.Unlock(aesCrypto, token);

				token.ThrowIfCancellationRequested();
				var keyCrypto = this.EncryptionService.GetAesCryptoProvider(this.EncryptedWrappingKey);
				foreach (var encryptedKey in this.EncryptedKeys)
				{
					encryptedKey.Value.Unlock(keyCrypto, token);
				}
			}

			if (this.EncryptedKeys != null)
			{
				// When a decrypted filename key exists it becomes the AES key and the RSA
				// decryption of EncryptedAesKey is skipped.
				IEncryptedAesKey encryptedFilenameKey = this.EncryptedKeys.SingleOrDefault(KeyType.FILENAME);
				if (encryptedFilenameKey != null && encryptedFilenameKey.Bytes != null)
				{
					this.EncryptedAesKey.Bytes = encryptedFilenameKey.Bytes;
					return;
				}
			}

			// Fallback: the AES key is decrypted with the freshly unlocked RSA private key.
			token.ThrowIfCancellationRequested();

			var rsaCrypto = this.EncryptionService.GetRsaCryptoProvider(this.EncryptedPrivateKey);

			token.ThrowIfCancellationRequested();

			this.EncryptedAesKey.Unlock(rsaCrypto, token);
		}
	}
}
