/*
 * Bridges a RenteviaCore instance to an app-supplied IRenteviaBaseDelegate and keeps the stored
 * set of mobile locations in step with authentication results. The constructor builds the core
 * with default settings, reloads saved locations through the DAO, and subscribes to the shared
 * MobileLocationEventBus so that every AuthChanged event updates the DAO and is re-published on
 * StorageEventBus as a storage auth completion. Core callbacks are forwarded to the delegate, and
 * a user switch or invalidation first clears all stored locations. Locations are created either
 * without waiting through InitLocation or blocking through CreateMobileLocation, which waits for
 * the AuthChanged event of its own location.
 */
namespace Rentevia.Core
{
    using System;
    using System.Linq;
    using System.Threading;
    using Rentevia.Core.Dao;
    using Rentevia.Core.Domain;
    using Rentevia.Core.Location;
    using Rentevia.Core.Location.EventBus;
    using Rentevia.Core.Location.EventBus.Events;
    using Rentevia.Core.Location.Enumeration;
    using Fenvivia.Common.Storage.EventBus;
    using Fenvivia.Common.Storage.EventBus.Events;
    using Fenvivia.Common.Storage.Enumerations;
    using Strings = Rentevia.Core.Assets.Strings;

    public abstract class RenteviaBase : IRenteviaCoreDelegate
    {
        #region Fields

        /// <summary>
        /// Receives every forwarded core callback and also answers IsAccountLinkingAllowed for
        /// FindOrCreateMobileLocation.
        /// </summary>
        protected readonly IRenteviaBaseDelegate Delegate;

        /// <summary>
        /// Holds the MobileLocationDao that persists locations; the constructor's auth handler and
        /// the find, delete and create methods all work on this one DAO.
        /// </summary>
        protected readonly DaoFactory DaoFactory;

        readonly RenteviaCore _renteviaCore;

        #endregion



        #region Constructors

        protected RenteviaBase(IRenteviaBaseDelegate @delegate, DaoFactory daoFactory)
        {
            // The core is built first because the restore below reads it through the Core
            // property, which would still return null otherwise.
            this._renteviaCore = new RenteviaCore(DefaultRenteviaSettings.Instance, DeviceInfo.Default, this, @delegate);
            this.Delegate = @delegate;
            this.DaoFactory = daoFactory;
            // Reloads persisted mobile locations for this core; this runs before the subscription
            // below, so the handler only sees events raised afterwards.
            this.DaoFactory.MobileLocationDao.RestoreFromDatabase(this.Core);
            // Subscribes to the process-wide bus instance and reacts to events for every location,
            // not only ones created here. Succeeded and Refreshed save the location,
            // FailedWithError removes it, and Cancelled leaves the DAO untouched; each outcome is
            // re-raised on StorageEventBus with the matching state, or with the error for
            // failures. Any other event type throws ArgumentOutOfRangeException inside the
            // handler, on whichever thread raised the event.
            MobileLocationEventBus.Instance.AuthChanged += (e, s) =>
                {
                    switch (s.Type)
                    {
                        case AuthEventType.Succeeded:
                            this.DaoFactory.MobileLocationDao.CreateOrUpdate(s.MobileLocation);
                            StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Succeeded));
                            break;

                        case AuthEventType.Refreshed:
                            this.DaoFactory.MobileLocationDao.CreateOrUpdate(s.MobileLocation);
                            StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Refreshed));
                            break;

                        case AuthEventType.Cancelled:
                            StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Cancelled));
                            break;

                        case AuthEventType.FailedWithError:
                            this.DaoFactory.MobileLocationDao.Remove(s.MobileLocation);
                            StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(s.Error));
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                };
        }

        /// <summary>
        /// Convenience constructor that builds its own DaoFactory.
        /// </summary>
        protected RenteviaBase(IRenteviaBaseDelegate @delegate)
            : this(@delegate, new DaoFactory()) { }

        #endregion



        #region Properties

        /// <summary>
        /// Returns the core created in the constructor; the backing field is readonly, so it is
        /// never replaced.
        /// </summary>
        public RenteviaCore Core
        {
            get
            {
                return this._renteviaCore;
            }
        }
        #endregion

        #region functions

        /// <summary>
        /// Forwards to the delegate unchanged; subclasses can override to add work before or after.
        /// </summary>
        public virtual void OnUserWillChange(UserChangedContext userChangedContext)
        {
            this.Delegate.OnUserWillChange(userChangedContext);
        }



        public virtual void OnUserDidChange(UserChangedContext userChangedContext)
        {
            // When the user was invalidated or switched, every stored mobile location is removed
            // before the delegate is notified, so locations stored under the previous user are
            // gone; a plain update of the same user keeps them.
            bool flag = userChangedContext.Invalidated || userChangedContext.Switched;
            if (flag)
            {
                this.DaoFactory.MobileLocationDao.RemoveAll();
            }
            this.Delegate.OnUserDidChange(userChangedContext);
        }



        public virtual void OnSettingsChanged()
        {
            this.Delegate.OnSettingsChanged();
        }



        public virtual void OnComplete(bool canceled)
        {
            this.Delegate.OnComplete(canceled);
        }



        public virtual void OnRequireUserCredentials(string email, bool passphraseStored, string localKeyFilePath, Exception exception, Action<UserCredentials, CancellationToken, bool> completionHandler)
        {
            this.Delegate.OnRequireUserCredentials(email, passphraseStored, localKeyFilePath, exception, completionHandler);
        }



        public virtual void OnRequireUserNewPassphrase(int minPassphraseLength, bool masterKeyWarning, Exception exception, Action<string, bool> completionHandler)
        {
            this.Delegate.OnRequireUserNewPassphrase(minPassphraseLength, masterKeyWarning, exception, completionHandler);
        }



        public virtual void OnRequireUserCurrentPassphrase(string description, string oldPassphrase, Exception exception, Action<string, bool> completionHandler)
        {
            this.Delegate.OnRequireUserCurrentPassphrase(description, oldPassphrase, exception, completionHandler);
        }


        /// <summary>
        /// Unlike the other callbacks this one is not virtual, so subclasses cannot intercept it
        /// and it always goes straight to the delegate.
        /// </summary>
        public void OnRenteviaSSLException(Fenvivia.Common.Http.CertificateInfo certificateInfo, bool offlineRunAvailable, bool certificateUseNotPossible, Action<ISSLHandleContext> completionHandler)
        {
            this.Delegate.OnRenteviaSSLException(certificateInfo, offlineRunAvailable, certificateUseNotPossible, completionHandler);
        }


        /// <summary>
        /// Starts authentication and returns without waiting; the new location is only stored if
        /// the constructor's handler later sees Succeeded or Refreshed for it.
        /// </summary>
        public void InitLocation(Fenvivia.Common.Storage.Declaration.AuthenticatorType storageType, CancellationToken cancellationToken)
        {
            var mobileLocation = MobileLocation.Create(GetDisplayName(storageType), storageType, this.Core);
            mobileLocation.StartAuthentication(cancellationToken);
        }


        public MobileLocation FindOrCreateMobileLocation(Fenvivia.Common.Storage.Declaration.AuthenticatorType storageType, CancellationTokenSource cts)
        {
            // Reuses the first stored location of the requested type; if several exist, the others
            // are ignored.
            var mobileLocation = this.DaoFactory.MobileLocationDao.All.FirstOrDefault(x => x.AuthenticatorType == storageType);
            bool mobileFlag = mobileLocation != null;
            if (mobileFlag)
            {
                return mobileLocation;
            }

            // With no stored location and linking not allowed, cancelling the caller's source
            // signals the refusal to anyone watching its token, and null is returned instead of an
            // exception.
            bool delegateFlag = !this.Delegate.IsAccountLinkingAllowed(storageType);
            if (delegateFlag)
            {
                cts.Cancel();
                return null;
            }

            // Blocks until authentication of the new location finishes; see CreateMobileLocation.
            return CreateMobileLocation(storageType, cts);
        }
        /// <summary>
        /// Deletes a mobile location and removes it from the database
        /// </summary>
        public void DeleteMobileLocation(string mobileLocationId)
        {
            MobileLocation cryptoCloud;
            // An unknown id is ignored: nothing is removed and no error is raised.
            if (TryFindMobileLocation(mobileLocationId, out cryptoCloud))
            {
                this.DaoFactory.MobileLocationDao.Remove(cryptoCloud);
            }
        }

        public bool TryFindMobileLocation(string mobileLocationId, out MobileLocation mobileLocation)
        {
            // Looks the id up in the DAO's id-keyed MobileLocations collection.
            return this.DaoFactory.MobileLocationDao.MobileLocations.TryGetValue(mobileLocationId, out mobileLocation);
        }

        /// <summary>
        /// Creates a MobileLocation for given storage type, initiates authentication and waits until authentication is completed
        /// </summary>
        public MobileLocation CreateMobileLocation(Fenvivia.Common.Storage.Declaration.AuthenticatorType storageType, CancellationTokenSource cts)
        {
            var mobileLocation = MobileLocation.Create(GetDisplayName(storageType), storageType, this.Core);
            // Unsignalled event that the handler sets once this location's auth finishes; WaitOne
            // below has no timeout, so the method returns only after such an event.
            var waitHandle = new ManualResetEvent(false);
            Exception exception = null;
            // Ignores events for other locations. A Cancelled event becomes
            // OperationCanceledException; for any other type the event's Error is taken, so an
            // event with a null Error lets the method return the location. The constructor's
            // handler still processes the same event, saving or removing the location.
            EventHandler<AuthChangedEventArgs> authChangedHandler = (s, e) =>
            {
                if (!Equals(e.MobileLocation, mobileLocation))
                {
                    return;
                }
                exception = e.Type == AuthEventType.Cancelled ? new OperationCanceledException() : e.Error;
                waitHandle.Set();
            };

            // Subscribed before authentication starts, so an event raised synchronously inside
            // StartAuthentication is not missed.
            MobileLocationEventBus.Instance.AuthChanged += authChangedHandler;
            mobileLocation.StartAuthentication(cts.Token);
            waitHandle.WaitOne();

            // Unsubscribed after the wait so this closure stops receiving bus events.
            MobileLocationEventBus.Instance.AuthChanged -= authChangedHandler;

            bool exceptionFlag = exception != null;
            if (exceptionFlag)
            {
                // Rethrows the captured exception on the calling thread; after a cancellation the
                // caller gets OperationCanceledException.
                throw exception;
            }

            return mobileLocation;
        }

        public bool HasUser
        {
            get
            {
                // True only when both the core's current user and its user management service are
                // set.
                return this.Core.CurrentUser != null && this.Core.UserManagementService != null;
            }
        }



        public static string GetDisplayName(Fenvivia.Common.Storage.Declaration.AuthenticatorType storageType)
        {
            // Maps each supported authenticator type to its localized provider label from the
            // SecStrings resources; any type not listed throws a general Exception whose message
            // ends with the type value.
            switch (storageType)
            {
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Box:
                    return Strings.SecStrings.LAB_PROVIDER_Box;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.CloudMe:
                    return Strings.SecStrings.LAB_PROVIDER_CloudMe;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Cubby:
                    return Strings.SecStrings.LAB_PROVIDER_Cubby;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Dropbox:
                    return Strings.SecStrings.LAB_PROVIDER_Dropbox;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Egnyte:
                    return Strings.SecStrings.LAB_PROVIDER_Egnyte;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.GDrive:
                    return Strings.SecStrings.LAB_PROVIDER_GDrive;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.GMX:
                    return Strings.SecStrings.LAB_PROVIDER_GMX;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.GrauData:
                    return Strings.SecStrings.LAB_PROVIDER_GrauData;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.HiDrive:
                    return Strings.SecStrings.LAB_PROVIDER_HiDrive;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Livedrive:
                    return Strings.SecStrings.LAB_PROVIDER_Livedrive;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.OneDrive:
                    return Strings.SecStrings.LAB_PROVIDER_OneDrive;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.OneDriveForBusiness:
                    return Strings.SecStrings.LAB_PROVIDER_OneDriveBusiness;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.SugarSync:
                    return Strings.SecStrings.LAB_PROVIDER_SugarSync;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.AmazonCloudDrive:
                    return Strings.SecStrings.LAB_PROVIDER_Amazon_CloudDrive;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.AmazonS3:
                    return Strings.SecStrings.LAB_PROVIDER_Amazon_S3;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.MagentaCloud:
                    return Strings.SecStrings.LAB_PROVIDER_MagentaCloud;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.WebDavAdvanced:
                    return Strings.SecStrings.LAB_PROVIDER_WebDavAdv;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.WebDE:
                    return Strings.SecStrings.LAB_PROVIDER_WebDe;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Storegate:
                    return Strings.SecStrings.LAB_PROVIDER_Storegate;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Yandex:
                    return Strings.SecStrings.LAB_PROVIDER_Yandex;
                case Fenvivia.Common.Storage.Declaration.AuthenticatorType.Mailbox:
                    return Strings.SecStrings.LAB_PROVIDER_Mailbox;
                default:
                    throw new Exception(global::c.co("PtyLE7/AohWjR9D2dHM4rpmgWHTJ18D2OcDb3lh6Ioh940Y=") + storageType);
            }
        }

        #endregion
    }
}
