namespace Rentevia.Core.UserManagement.Domain
{
	using System.Collections.Generic;
	using System.Threading;

	using Rentevia.Core.IEncryption.IKeys;
	using Rentevia.Core.KeyServer.Json;

	using Fenvivia.Common;
	using Fenvivia.Common.Cryptography;
	using Fenvivia.Common.Cryptography.Interfaces;
	using Fenvivia.Common.Logging;

	/// <summary>
	/// Represents a single GroupMembership
	/// </summary>
	public class GroupMembership
	{
		private readonly IEncryptionService _encryptionService;

		/// <summary>
		/// Inital constructor.
		/// </summary>
		/// <param name="ksMembership">KeyServer membership.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="System.ArgumentException">Throws if parameter is not formatted according specification.</exception>
		public GroupMembership(KeyServerMembership ksMembership, IEncryptionService encryptionService)
			: this(ksMembership, new Dictionary<KeyServerBaseItem, object>(), encryptionService)
		{
		}

		/// <summary>
		/// Inital constructor.
		/// </summary>
		/// <param name="ksMembership">KeyServer membership.</param>
		/// <param name="instanceStore">Current object structure for reference preserving JSON deserialization.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="System.ArgumentException">Throws if parameter is not formatted according specification.</exception>
		public GroupMembership(KeyServerMembership ksMembership, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
		{
			if (ksMembership == null)
			{
				throw new System.ArgumentException("Membership parameter must not be null");
			}

			// The membership is registered before its group and key holder are built, so a nested
			// object that refers back to this membership finds it in the store instead of creating
			// a second instance.
			instanceStore[ksMembership] = this;

			this.Id = ksMembership.Id;
			this.Type = ksMembership.Type;

			this._encryptionService = encryptionService;

			var ksGroup = ksMembership.Group;
			if (ksGroup != null)
			{
				this.GroupId = ksGroup.Id;
				if (ksGroup.Expanded)
				{
					// An expanded group already built elsewhere in the same graph is reused, which
					// keeps one instance per server item; a group that is not expanded leaves only
					// GroupId set.
					this.Group = instanceStore.Get(ksGroup) as IGroup;
					if (this.Group == null)
					{
						// The kind as UserManagementService.GetKeyHolder tells it: IsRegular compares the
						// type with a hidden value.
						this.Group = !ksGroup.IsAdHoc ? new RegularGroup(ksGroup, instanceStore, encryptionService) : new AdHocGroup(ksGroup, instanceStore, encryptionService) as IGroup;
					}
				}
			}

			var keyHolder = ksMembership.KeyHolder;
			if (keyHolder != null)
			{
				this.KeyHolderId = ksMembership.KeyHolder.Id;
				if (keyHolder.Expanded)
				{
					this.KeyHolder = instanceStore.Get(keyHolder) as IKeyHolder;
					if (this.KeyHolder == null)
					{
						// A key holder that is neither a user nor a group stays null here, while
						// KeyHolderId is still set.
						if (keyHolder is KeyServerUser)
						{
							var user = (KeyServerUser)keyHolder;
							this.KeyHolder = new User(user, instanceStore, encryptionService);
						}
						else if (keyHolder is KeyServerGroup)
						{
							var group = (KeyServerGroup)keyHolder;
							this.KeyHolder = !group.IsAdHoc ? new RegularGroup(group, instanceStore, encryptionService) : new AdHocGroup(group, instanceStore, encryptionService) as IKeyHolder;
						}
					}
				}
			}

			// EncryptedMembershipKey is always parsed, whereas the AES-wrapped copy is optional
			// and stays null when the server sends a blank value.
			this.EncryptedMembershipKey = encryptionService.GetEncryptedAesKey(ksMembership.EncryptedMembershipKey);

			if (!string.IsNullOrWhiteSpace(ksMembership.AesEncryptedMembershipKey))
			{
				this.AesEncryptedMembershipKey = encryptionService.GetEncryptedAesKey(ksMembership.AesEncryptedMembershipKey);
			}
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// Gets the group id.
		/// </summary>
		public string GroupId { get; private set; }

		/// <summary>
		/// Gets the key holder id.
		/// </summary>
		public string KeyHolderId { get; private set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Gets or sets the key holder.
		/// </summary>
		public IKeyHolder KeyHolder
		{
			get
			{
				return this._keyHolder;
			}

			set
			{
				this._keyHolder = value;
				if (value != null)
				{
					this.KeyHolderId = value.Id;
				}
			}
		}

		/// <summary>
		/// Gets or sets the group.
		/// </summary>
		public IGroup Group
		{
			get
			{
				return this._group;
			}

			set
			{
				this._group = value;
				if (value != null)
				{
					this.GroupId = value.Id;
				}
			}
		}

		/// <summary>
		/// Gets the encrypted membership key.
		/// </summary>
		public IEncryptedAesKey EncryptedMembershipKey { get; private set; }

		/// <summary>
		/// Gets or sets the AES encrypted membership key.
		/// </summary>
		public IEncryptedAesKey AesEncryptedMembershipKey { get; set; }

		/// <summary>
		/// Merges all info from a refreshed membership into this instance.
		/// </summary>
		/// <param name="otherMembership">Source of update information.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		internal void Merge(GroupMembership otherMembership, CancellationToken cancellationToken)
		{
			Log.RefreshUser.Info("Merge: {0}", this.Id);

			// Only Type and the group are refreshed; the key holder and the membership keys keep
			// their local state, including unlocked bytes.
			this.Type = otherMembership.Type;

			if (this.Group != null)
			{
				this.Group.Merge(otherMembership.Group, cancellationToken);
			}
		}

		/// <summary>
		/// Unlocks the membership key.
		/// </summary>
		/// <param name="rsaPrivateKey">The RSA private key.</param>
		/// <param name="aesKey">The AES key.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		public void Unlock(IRsaPrivateKey rsaPrivateKey, IAesKey aesKey, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			// The AES-wrapped copy is tried first; a failure is only logged, so the RSA path below
			// can still recover the key.
			if (this.AesEncryptedMembershipKey != null && aesKey != null && aesKey.Bytes != null)
			{
				try
				{
					var aesCrypto = this._encryptionService.GetAesCryptoProvider(aesKey);
					this.AesEncryptedMembershipKey.Unlock(aesCrypto, cancellationToken);
					this.EncryptedMembershipKey.Bytes = this.AesEncryptedMembershipKey.Bytes;
				}
				catch (System.Exception ex)
				{
					Log.Core.Warn("Group membership {0} integrity validation failed.{1}", this.Id, ex.Message);
					Log.Core.Warn(ex);
				}
			}

			// RSA decryption runs only when the AES path left no bytes, so a successful AES unlock
			// skips the private-key operation.
			if (this.EncryptedMembershipKey.Bytes == null)
			{
				this.EncryptedMembershipKey.Unlock(this._encryptionService.GetRsaCryptoProvider(rsaPrivateKey), cancellationToken);
			}

			cancellationToken.ThrowIfCancellationRequested();

			// Group must have been expanded at construction or assigned later, otherwise this
			// throws a NullReferenceException.
			this.Group.Unlock(this.EncryptedMembershipKey, cancellationToken);
		}

		/// <summary>
		/// Unlocks the membership key with an membershipKey.
		/// </summary>
		/// <param name="membershipKey">The key to unlock this membership.</param>
		public void Unlock(IAesKey membershipKey)
		{
			// Both key copies get the same bytes so either one reads as unlocked afterwards.
			this.EncryptedMembershipKey.Bytes = membershipKey.Bytes;

			if (this.AesEncryptedMembershipKey != null)
			{
				this.AesEncryptedMembershipKey.Bytes = membershipKey.Bytes;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			return string.Format("{{GroupMembership {0} {1} {2}}}", this.Id, this.KeyHolderId, this.GroupId);
		}

		private IKeyHolder _keyHolder;
		private IGroup _group;
	}
}
