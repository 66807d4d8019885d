/*
 * Describes a storage location by its authenticator, account info and a default flag, each stored
 * through the base class's Set. Equality and hashing depend only on the authenticator, so two
 * locations with different account info or default flags still compare equal.
 */
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;
using System.Xml.Serialization;

namespace Fenvivia.Common.Storage
{
    public class MobileLocation : SecObservableObject
    {
		private bool _isDefault;

		private StorageAccountInfo _accountInfo;

	    private IStorageAuthenticator _authenticator;
        public IStorageAuthenticator Authenticator
	    {
			get { return _authenticator; }
			set { Set(() => Authenticator, ref _authenticator, value); }
	    }

		public StorageAccountInfo AccountInfo
		{
			get	{ return _accountInfo; }
			set	{ Set(() => AccountInfo, ref _accountInfo, value); }
		}

		public bool IsDefault
		{
			get { return _isDefault; }
			set { Set(() => IsDefault, ref _isDefault, value); }
		}

		protected bool Equals(MobileLocation other)
		{
			return Equals(Authenticator, other.Authenticator);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Exact type match, so an instance of a subclass never equals a plain MobileLocation,
			// even with the same authenticator.
			if (obj.GetType() != GetType()) return false;
			return Equals((MobileLocation) obj);
		}

		public override int GetHashCode()
		{
			// Matches Equals: every location without an authenticator hashes to 0 and equals the
			// others without one.
			return Authenticator != null ? Authenticator.GetHashCode() : 0;
		}
    }
}
