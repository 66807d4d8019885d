namespace Rentevia.Core.UserManagement.Domain
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Threading;

	using Rentevia.Core.KeyServer.Json;

	using Fenvivia.Common;
	using Fenvivia.Common.Cryptography;
	using Fenvivia.Common.Logging;

	/// <summary>
	/// Represents an Organization
	/// </summary>
	public class Organization : KeyHolder, IOrganization
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;
		private readonly int _iterations;
		private readonly byte[] _saltBytes;

		/// <summary>
		/// Initial constructor.
		/// </summary>
		/// <param name="ksOrganization">KeyServer organization.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="ArgumentNullException">Throws if mandatory parameter is null.</exception>
		/// <exception cref="ArgumentException">Throws if parameter is not formatted according specification.</exception>
		public Organization(KeyServerOrganization ksOrganization, IEncryptionService encryptionService)
			: this(ksOrganization, new Dictionary<KeyServerBaseItem, object>(), encryptionService)
		{
		}

		/// <summary>
		/// Inital constructor.
		/// </summary>
		/// <param name="ksOrganization">KeyServer organization.</param>
		/// <param name="instanceStore">Current object structure for reference preserving JSON deserialization.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="ArgumentNullException">Throws if mandatory parameter is null.</exception>
		/// <exception cref="ArgumentException">Throws if parameter is not formatted according specification.</exception>
		public Organization(KeyServerOrganization ksOrganization, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
			: base(ksOrganization, instanceStore, encryptionService)
		{
			this.Name = ksOrganization.Name;
			// A missing iteration count becomes 0 and a missing salt leaves _saltBytes null; both
			// go unchanged into the passphrase key derivation in Unlock.
			this._iterations = ksOrganization.KdfIterations.GetValueOrDefault();
			if (ksOrganization.Salt != null)
			{
				this._saltBytes = Convert.FromBase64String(ksOrganization.Salt);
			}
			this.Users = new List<IUser>();
			User user;
			foreach (var ksUser in ksOrganization.Users)
			{
				user = (User)instanceStore.Get(ksUser);

				// Users already present in the instance store are reused; a user that is neither
				// stored nor expanded cannot be built and is only logged.
				if (user == null && ksUser.Expanded)
				{
					user = new User(ksUser, instanceStore, encryptionService);
					// The organization is set before AssertCompleteness so the check runs on a
					// user already linked to it.
					user.Organization = this;
					user.AssertCompleteness(ksUser);
				}

				if (user != null)
				{
					this.Users.Add(user);
				}
				else
				{
					Log.Core.Error(String.Format("Warning: Creation of user {0} skipped due to missing data.", ksUser.Id));
				}
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name
		{
			get
			{
				return this._name;
			}

			set
			{
				this._name = value;
			}
		}

		/// <summary>
		/// Gets the users.
		/// </summary>
		public List<IUser> Users { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance has master key.
		/// </summary>
		public bool HasMasterKey
		{
			get
			{
				return this.EncryptedPrivateKey != null && this.EncryptedPrivateKey.Value != null && this.EncryptedPrivateKey.Value.Length > 0;
			}
		}

		/// <summary>
		/// Merges all info from a refreshed organization into this instance.
		/// </summary>
		/// <param name="otherOrganization">Source of update information.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		public void Merge(IOrganization otherOrganization, CancellationToken cancellationToken)
		{
			// Merge replaces key objects by reference, so unlocked bytes on the old keys are lost
			// and the organization must be unlocked again; Users are left untouched.
			this.Name = otherOrganization.Name;
			this.PublicKey = otherOrganization.PublicKey;
			this.EncryptedAesKey = otherOrganization.EncryptedAesKey;
			this.EncryptedPrivateKey = otherOrganization.EncryptedPrivateKey;
		}

		/// <summary>
		/// Unlocks the organization key with a password.
		/// </summary>
		/// <param name="passphrase">The `String` passphrase to unlock.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <exception cref="WrongPassphraseException">Throws if a wrong password is provided.</exception>
		/// <summary>
		/// Unlocks one user of the organization with its key for the organization, which the
		/// organization's private key (unlocked before) opens.
		/// </summary>
		public void UnlockUser(IUser user, CancellationToken cancellationToken)
		{
			var rsaCrypto = this.EncryptionService.GetRsaCryptoProvider(this.EncryptedPrivateKey);
			user.EncryptedOrganizationKey.Unlock(rsaCrypto, cancellationToken);
			user.Unlock(user.EncryptedOrganizationKey, cancellationToken);
		}

		public void Unlock(string passphrase, CancellationToken cancellationToken)
		{
			ISecAesCryptoServiceProvider aesCrypto = this.EncryptionService.GetAesCryptoProvider(passphrase, this._saltBytes, this._iterations);
			try
			{
				this.EncryptedPrivateKey.Unlock(aesCrypto, cancellationToken);
			}
			catch (InvalidMacException)
			{
				Log.Core.Info("Unlock organization failed with an invalid mac exception.");
				throw new WrongPassphraseException();
			}

			cancellationToken.ThrowIfCancellationRequested();
			ISecRsaCryptoServiceProvider rsaCrypto = this.EncryptionService.GetRsaCryptoProvider(this.EncryptedPrivateKey);

			// With the organization's private key, each user's organization-wrapped key is
			// decrypted and that user is then unlocked with it.
			foreach (var user in Users.Where(user => user.EncryptedOrganizationKey != null))
			{
				user.EncryptedOrganizationKey.Unlock(rsaCrypto, cancellationToken);
				// Users whose key did not decrypt to bytes are skipped without raising an error.
				if (user.EncryptedOrganizationKey.Bytes != null)
				{
					((User)user).Unlock(user.EncryptedOrganizationKey, cancellationToken);
				}
			}
		}
	}
}
