/*
 * Represents one connected cloud storage account (Box, Dropbox, Egnyte, Google Drive, OneDrive or
 * Microsoft Graph). It ties a persisted MobileLocationInfo record, holding a display name and an
 * authenticator, to its DAO and to a lazily fetched storage operator. Create builds a new location
 * with a fresh GUID id and an authenticator chosen by type. The public constructor takes an
 * existing id, and RestoreFromDatabase must then load the record. In both paths SetListener makes
 * this object the authenticator's completion delegate. Each authentication callback saves the
 * record and then publishes an AuthChangedEventArgs on MobileLocationEventBus. Equality and
 * hashing use only Id.
 */
namespace Rentevia.Core.Location
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using Annotations;
    using EventBus;
    using EventBus.Events;
    using Fenvivia.Common;
    using Fenvivia.Common.Logging;
    using Fenvivia.Common.Storage;
    using Fenvivia.Common.Storage.Declaration;
    using Fenvivia.Common.Storage.Implementation.Box;
    using Fenvivia.Common.Storage.Implementation.Dropbox;
    using Fenvivia.Common.Storage.Implementation.Egnyte;
    using Fenvivia.Common.Storage.Implementation.GoogleDrive;
    using Fenvivia.Common.Storage.Implementation.Microsoft;
    using Fenvivia.Common.Storage.Implementation.OneDrive;

    public class MobileLocation : IStorageAuthCompletionDelegate
    {
        private MobileLocationInfo mobileLocationInfo;
        private MobileLocationInfoDao mobileLocationInfoDao;
        /// <summary>
        /// Cached on the first Operator read and kept for the life of this object.
        /// </summary>
        private IStorageOperator storageOperator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string id;

        /// <summary>
        /// Stores only the id; mobileLocationInfo stays null until RestoreFromDatabase, so
        /// DisplayName, StorageType, Operator and StartAuthentication throw NullReferenceException
        /// before that.
        /// </summary>
        public MobileLocation(string id)
        {
            this.id = id;
        }

        private MobileLocation([NotNull] string displayName, AuthenticatorType authenticatorType)
        {
            try
            {
                // A DAO failure is logged and swallowed; the DAO stays null, so UpdateDatabase
                // saves nothing and the location lives in memory only.
                this.mobileLocationInfoDao = new MobileLocationInfoDao();
            }
            catch (Exception e)
            {
                Log.MobileLocation.Error("Constructor -  error getting locations from Database", new object[0]);
                Log.MobileLocation.Error(e);
            }

            this.id = Guid.NewGuid().ToString();
            // GetAuthenticator throws ArgumentException for an unsupported type, so Create fails
            // before a listener is set.
            this.mobileLocationInfo = new MobileLocationInfo(this, displayName, GetAuthenticator(authenticatorType));
            // Must follow the line above, since SetListener reaches the authenticator through
            // mobileLocationInfo.
            this.SetListener();
        }

        public string Id => this.id;

        public AuthenticatorType StorageType => AuthenticatorTypeHelper.GetAuthenticatorType(this.mobileLocationInfo.Authenticator);

        public IStorageOperator Operator
        {
            get
            {
                // If the authenticator returns null, nothing is cached and the next read asks the
                // authenticator again.
                this.storageOperator = this.storageOperator ?? this.mobileLocationInfo.Authenticator.Operator;

                var @operator = this.storageOperator;
                return @operator;
            }
        }

        public string DisplayName
        {
            get
            {
                var displayName = this.mobileLocationInfo.DisplayName;

                return displayName;
            }

            // Each rename is saved at once; save errors are logged, not thrown to the caller.
            set
            {
                this.mobileLocationInfo.DisplayName = value;
                this.UpdateDatabase();
            }
        }

        /// <summary>
        /// In each callback the record is saved before subscribers are notified.
        /// </summary>
        public void OnAuthenticationSuccess()
        {
            this.UpdateDatabase();
            MobileLocationEventBus.Instance.OnAuthChanged(new AuthChangedEventArgs(this, Location.Enumeration.AuthEventType.Succeeded));
        }

        public void OnAuthenticationRefreshed()
        {
            this.UpdateDatabase();
            MobileLocationEventBus.Instance.OnAuthChanged(new AuthChangedEventArgs(this, Location.Enumeration.AuthEventType.Refreshed));
        }

        public void OnAuthenticationCancelled()
        {
            this.UpdateDatabase();
            MobileLocationEventBus.Instance.OnAuthChanged(new AuthChangedEventArgs(this, Location.Enumeration.AuthEventType.Cancelled));
        }

        /// <summary>
        /// Uses the exception constructor, so subscribers see Type FailedWithError with the error
        /// attached.
        /// </summary>
        public void OnAuthenticationError(Exception error)
        {
            this.UpdateDatabase();
            MobileLocationEventBus.Instance.OnAuthChanged(new AuthChangedEventArgs(this, error));
        }

        /// <summary>
        /// Replaces the DAO and looks the record up for this location. If there is no entry, it
        /// throws InvalidOperationException and mobileLocationInfo is left null. The listener is
        /// attached again to the restored authenticator.
        /// </summary>
        public void RestoreFromDatabase()
        {
            this.mobileLocationInfoDao = new MobileLocationInfoDao();
            this.mobileLocationInfo = this.mobileLocationInfoDao.GetOrNull(this);

            if (this.mobileLocationInfo == null)
            {
                throw new InvalidOperationException(string.Format("Unable to restore location from database: {0}", "entry not found"));
            }

            this.SetListener();
        }

        /// <summary>
        /// Removes what is kept for this location beside its entry: its sign-in data.
        /// </summary>
        public void DoCleanOnDelete()
        {
            (this.mobileLocationInfoDao ?? new MobileLocationInfoDao()).Clear(this);
        }

        /// <summary>
        /// The only route to the private constructor.
        /// </summary>
        public static MobileLocation Create([NotNull] string displayName, AuthenticatorType storageType)
        {
            var result = new MobileLocation(displayName, storageType);
            return result;
        }

        /// <summary>
        /// Ordinal comparison; string.Equals treats two null ids as equal.
        /// </summary>
        private bool EqualsLocal(MobileLocation other) => string.Equals(this.Id, other.Id);

        public override bool Equals(object obj)
        {
            bool result;

            if (obj == null)
            {
                result = false;
            }
            else
            {
                if (ReferenceEquals(this, obj))
                {
                    result = true;
                }
                else
                {
                    // Requires the exact same runtime type, so a subclass instance never equals a
                    // base instance with the same id.
                    if (obj.GetType() != this.GetType())
                    {
                        result = false;
                    }
                    else
                    {
                        result = this.EqualsLocal((MobileLocation)obj);
                    }
                }
            }

            return result;
        }

        public override int GetHashCode()
        {
            // Id must be non-null here, or hashing throws.
            var result = this.Id.GetHashCode();
            return result;
        }

        private void SetListener()
        {
            this.mobileLocationInfo.Authenticator.AuthCompletionDelegate = this;
        }

        /// <summary>
        /// Starts sign-in; the outcome comes back through the On callbacks because SetListener
        /// registered this object.
        /// </summary>
        public void StartAuthentication(
            CancellationToken cancellationToken)
        {
            this.mobileLocationInfo.Authenticator.Init(cancellationToken);
        }

        private void UpdateDatabase()
        {
            // With no DAO, changes are kept only in memory.
            if (this.mobileLocationInfoDao != null)
            {
                try
                {
                    this.mobileLocationInfoDao.CreateOrUpdate(this.mobileLocationInfo);
                }
                catch (Exception e)
                {
                    Log.MobileLocation.Error(string.Format("Unable to update account with id {0}", e.Message), new object[0]);
                    Log.MobileLocation.Error(e);
                }
            }
        }

        /// <summary>
        /// Unlike DoCleanOnDelete, does nothing when there is no DAO, and it logs errors instead of
        /// throwing.
        /// </summary>
        internal void Clear()
        {
            try
            {
                this.mobileLocationInfoDao?.Clear(this);
            }
            catch (Exception e)
            {
                // Only the message is logged here, not the exception object.
                Log.MobileLocation.Error(string.Format("Unable to clear info for location {0}", e.Message), new object[0]);
            }
        }

        [NotNull]
        private static IStorageAuthenticator GetAuthenticator(AuthenticatorType authenticatorType)
        {
            // Each storage type gets its own authenticator class, except Teams and Group, which
            // share the Graph authenticator and pass their type along.
            switch (authenticatorType)
            {
                case AuthenticatorType.Box:
                {
                    return new BoxStorageAuthenticator();
                }

                case AuthenticatorType.Dropbox:
                {
                    return new DropboxStorageAuthenticator();
                }

                case AuthenticatorType.Egnyte:
                {
                    return new EgnyteStorageAuthenticator();
                }

                case AuthenticatorType.GoogleDrive:
                {
                    return new GoogleDriveStorageAuthenticator();
                }

                case AuthenticatorType.OneDriveBusiness:
                {
                    return new OneDriveBusinessStorageAuthenticator();
                }

                case AuthenticatorType.OneDrive:
                {
                    return new OneDriveStorageAuthenticator();
                }

                case AuthenticatorType.MicrosoftTeams:
                {
                    return new MicrosoftGraphStorageAuthenticator(AuthenticatorType.MicrosoftTeams);
                }

                case AuthenticatorType.MicrosoftGroup:
                {
                    return new MicrosoftGraphStorageAuthenticator(AuthenticatorType.MicrosoftGroup);
                }

                default:
                    // Any other enum value, including an undefined cast number, ends here.
                    throw new ArgumentException("AuthenticatorType unknown " + authenticatorType);
            }
        }

        [NotNull]
        public string GetItemForPath([NotNull] string path, CancellationToken cancellationToken)
        {
            // Resolves the path through the operator and returns the entry's storage Id.
            var entryInfo = this.Operator.GetStorageEntryInfoFromPath(path, cancellationToken);

            var result = entryInfo.Id;

            return result;
        }

        [NotNull]
        public string GetItemForStorageId([NotNull] string storageId, CancellationToken cancellationToken)
        {
            // Same pattern, starting from a storage id through the metadata call.
            var entryInfo = this.Operator.GetMetadata(storageId, cancellationToken);

            var result = entryInfo.Id;

            return result;
        }

        public string GetPublicLink(string storageId, CancellationToken cancellationToken)
        {
            // Passes the request straight to the operator.
            var result = this.Operator.GetPublicLink(storageId, cancellationToken);
            return result;
        }
    }
}
