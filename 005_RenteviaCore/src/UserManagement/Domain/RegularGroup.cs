namespace Rentevia.Core.UserManagement.Domain
{
	using System.Collections.Generic;
	using System.Threading;

	using Rentevia.Core.KeyServer.Json;

	using Fenvivia.Common;
	using Fenvivia.Common.Analytics;
	using Fenvivia.Common.Cryptography;
	using Fenvivia.Common.Logging;

	/// <summary>
	/// A regular group exists within the company structure on the server.
	/// </summary>
	public class RegularGroup : AbstractGroup
	{
		/// <summary>
		/// Initial constructor.
		/// </summary>
		/// <param name="ksGroup">KeyServer group.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="System.ArgumentException">Throws if parameter is not formatted according specification.</exception>
		public RegularGroup(KeyServerGroup ksGroup, IEncryptionService encryptionService)
			: this(ksGroup, new Dictionary<KeyServerBaseItem, object>(), encryptionService)
		{
		}

		/// <summary>
		/// Inital constructor.
		/// </summary>
		/// <param name="ksGroup">KeyServer group.</param>
		/// <param name="instanceStore">Current object structure for reference preserving JSON deserialization.</param>
		/// <param name="encryptionService">The `IEncryptionService` used for the encryption.</param>
		/// <exception cref="System.ArgumentException">Throws if parameter is not formatted according specification.</exception>
		public RegularGroup(KeyServerGroup ksGroup, Dictionary<KeyServerBaseItem, object> instanceStore, IEncryptionService encryptionService)
			: base(ksGroup, instanceStore, encryptionService)
		{
			this.Name = ksGroup.Name;
		}

		/// <summary>
		/// The name of this group object.
		/// </summary>
		public string Name
		{
			get
			{
				var result = this._name;
				return result;
			}

			set
			{
				// Observers are notified before and after the change so they can react to a new
				// display name.
				RaiseKeyHoldersWillChange();
				this._name = value;
				RaiseKeyHoldersDidChange();
			}
		}

		/// <summary>
		/// Gets the name of the object.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				var result = this.Name;
				return result;
			}
		}

		/// <summary>
		/// Merges all info from a refreshed group into this instance.
		/// </summary>
		/// <param name="otherGroup">Source of update information.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		public override void Merge(IGroup otherGroup, CancellationToken cancellationToken)
		{
			Log.RefreshUser.Info("Merge: {0}", this.Id);

			// Base data are merged first; the cast requires otherGroup to be a RegularGroup and
			// throws InvalidCastException otherwise.
			base.Merge((AbstractGroup)otherGroup, cancellationToken);
			// The backing field is written directly, so no change notifications are raised during
			// a merge.
			this._name = ((RegularGroup)otherGroup).Name;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			var label = "{RegularGroup " + this.Id;
			return label;
		}

		private string _name;
	}
}
