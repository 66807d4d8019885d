/*
 * Describes a storage location as an observable record persisted through SQLite. Id is the
 * auto-incremented key, ConnectionType is kept out of the table, and the other properties raise
 * change notifications through Set. Equality and hashing depend only on Authenticator.
 */
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;
using SQLite;

namespace Fenvivia.Common.Storage
{
    public class MobileLocation : SecObservableObject, IMobileLocation
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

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
            get { return _accountInfo; }
            set { Set(() => AccountInfo, ref _accountInfo, value); }
        }

        [Ignore]
        public ConnectionType ConnectionType { get; set; }

        public bool IsDefault
        {
            get { return _isDefault; }
            set { Set(() => IsDefault, ref _isDefault, value); }
        }

        /// <summary>
        /// Two locations with the same authenticator compare equal even when their Id, AccountInfo
        /// or IsDefault differ.
        /// </summary>
        protected bool Equals(MobileLocation other)
        {
            return Equals(Authenticator, other.Authenticator);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact type match, so a subclass instance never equals a base
            // MobileLocation.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((MobileLocation)obj);
        }

        public override int GetHashCode()
        {
            // A null authenticator hashes to 0, which agrees with Equals treating two null
            // authenticators as equal.
            return (Authenticator != null ? Authenticator.GetHashCode() : 0);
        }
    }
}
