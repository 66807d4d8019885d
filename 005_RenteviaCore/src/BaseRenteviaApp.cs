/*
 * Hosts the Rentevia core for a platform: it builds a protection service and the core on one
 * shared lifecycle service, restores saved mobile locations into the core, and listens on the
 * global mobile-location event bus. Each auth outcome there is persisted or removed through the
 * location DAO and passed on to the storage event bus as a completion state. Core callbacks are
 * forwarded to the host delegate, and user changes can first clear all stored locations. New
 * locations are made either fire-and-forget or by blocking until their auth event arrives. Dispose
 * unsubscribes from the bus and then disposes the core.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using Rentevia.Core.Assets.Strings;
using Fenvivia.Common.Storage.Declaration;
using Rentevia.Core.Location;
using Fenvivia.Common.Http;
using Rentevia.Core.Storage;
using Rentevia.Core.Location.Enumeration;
using Fenvivia.Common.Core;
using Rentevia.Core.Dao;
using Rentevia.Core.Location.EventBus;
using Rentevia.Core.Location.EventBus.Events;
using System.Collections.Generic;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.EventBus;
using System.Reactive.Subjects;
using System.Threading;

namespace Rentevia.Core
{
    /// <summary>
    /// Host environment/platform specific class for the RenteviaCore.
    /// </summary>
    public abstract class BaseRenteviaApp : IRenteviaCoreDelegate, IDisposable
    {

        // delegates
        protected readonly IRenteviaBaseDelegate Delegate;

        // services
        protected readonly DaoFactory DaoFactory;
        /// <summary>
        /// Owns the core, which the constructor adds here, so disposing this set also disposes the
        /// core.
        /// </summary>
        readonly CompositeDisposable disposable = new CompositeDisposable();

        protected CompositeDisposable Disposable => disposable;

        readonly ProtectionService protection;
        public ProtectionService Protection => protection;

        readonly LifecycleService lifecycle = new LifecycleService();
        public LifecycleService Lifecycle => lifecycle;

        readonly RenteviaCore core;
        public RenteviaCore Core => core;

        protected BaseRenteviaApp(IRenteviaBaseDelegate @delegate, DaoFactory daoFactory)
        {
            // The protection service and the core receive the same LifecycleService instance,
            // which already exists because field initializers run before the constructor body.
            protection = new ProtectionService(Lifecycle, DefaultRenteviaSettings.Instance.ProtectionSettings);
            core = new RenteviaCore(Lifecycle, DefaultRenteviaSettings.Instance, DeviceInfo.Default, this);
            Disposable.Add(Core);

            this.Delegate = @delegate;
            this.DaoFactory = daoFactory;
            
            // Must run after the core is created and DaoFactory is assigned, since restoring needs
            // both.
            this.DaoFactory.MobileLocationDao.RestoreFromDatabase(this.Core);

            // This subscribes to a process-wide singleton, so the bus holds a reference to this
            // instance until Dispose removes the handler.
            MobileLocationEventBus.Instance.AuthChanged += OnLocationAuthChanged;
        }

        /// <summary>
        /// Uses a freshly created DaoFactory when the host supplies none.
        /// </summary>
        protected BaseRenteviaApp(IRenteviaBaseDelegate @delegate) : this(@delegate, new DaoFactory())
        {
        }

        void OnLocationAuthChanged(object sender, AuthChangedEventArgs authChangedEventArgs)
        {
            // Succeeded and Refreshed save the location; Cancelled leaves stored data untouched;
            // FailedWithError deletes the location and reports the event's error. Any other type
            // throws inside the event raise.
            switch(authChangedEventArgs.Type)
            {
                case AuthEventType.Succeeded:
                    DaoFactory.MobileLocationDao.CreateOrUpdate(authChangedEventArgs.MobileLocation);
                    StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Success));
                    break;
                case AuthEventType.Refreshed:
                    DaoFactory.MobileLocationDao.CreateOrUpdate(authChangedEventArgs.MobileLocation);
                    StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Refreshed));
                    break;
                case AuthEventType.Cancelled:
                    StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Cancelled));
                    break;
                case AuthEventType.FailedWithError:
                    DaoFactory.MobileLocationDao.Remove(authChangedEventArgs.MobileLocation);
                    StorageEventBus.Instance.OnStorageAuthCompletion(new StorageAuthCompletionEventArgs(authChangedEventArgs.Error));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public abstract IObservable<Unit> Reset();

        #region IRenteviaCoreDelegate

        public virtual void OnUserWillChange(UserChangedContext userChangedContext)
        {
            Delegate.OnUserWillChange(userChangedContext);
        }

        public virtual void OnUserDidChange(UserChangedContext userChangedContext)
        {
            // For example, Invalidated false with Switched true still clears every stored location
            // before the delegate hears of the change.
            var removeLocations = userChangedContext.Invalidated || userChangedContext.Switched;
            if (removeLocations)
            {
                DaoFactory.MobileLocationDao.RemoveAll();
            }
            Delegate.OnUserDidChange(userChangedContext);
        }

        public virtual void OnSettingsChanged()
        {
            Delegate.OnSettingsChanged();
        }

        public void OnRenteviaSSLException(CertificateInfo certificateInfo, bool offlineRunAvailable, bool certificateUseNotPossible, Action<ISSLHandleContext> completionHandler)
        {
            Delegate.OnRenteviaSSLException(certificateInfo, offlineRunAvailable, certificateUseNotPossible, completionHandler);
        }

        #endregion

        /// <summary>
        /// Returns as soon as authentication starts; the outcome arrives later through
        /// OnLocationAuthChanged, which saves or removes the location.
        /// </summary>
        public void InitLocation(AuthenticatorType storageType, CancellationToken cancellationToken)
        {
            var displayName = GetDisplayName(storageType);
            MobileLocation mobileLocation = MobileLocation.Create(displayName, storageType, Core);
            mobileLocation.StartAuthentication(cancellationToken);
        }

        public MobileLocation FindOrCreateMobileLocation(AuthenticatorType storageType, CancellationTokenSource cts)
        {
            // Reuses the first stored location of the same type, so this path never creates a
            // second location for a type already present.
            var existingLocation = DaoFactory.MobileLocationDao.All.FirstOrDefault(ml => ml.Type == storageType);

            if (existingLocation != null)
            {
                return existingLocation;
            }

            // When the delegate refuses linking, the caller's token source is cancelled so
            // anything observing its token stops, and null is returned.
            if(!Delegate.IsAccountLinkingAllowed(storageType))
            {
                cts.Cancel();
                return null;
            }

            return CreateMobileLocation(storageType, cts);
        }

        public void DeleteMobileLocation(string mobileLocationId)
        {
            MobileLocation location;
            if (TryFindMobileLocation(mobileLocationId, out location))
            {
                DaoFactory.MobileLocationDao.Remove(location);
            }
        }

        /// <summary>
        /// Looks up by id in the DAO's dictionary; returns false and a null location when the id is
        /// absent.
        /// </summary>
        public bool TryFindMobileLocation(string mobileLocationId, out MobileLocation mobileLocation)
        {
            return DaoFactory.MobileLocationDao.MobileLocations.TryGetValue(mobileLocationId, out mobileLocation);
        }

        /// <summary>
        /// Blocks the calling thread until an AuthChanged event for this new location arrives, then
        /// returns it or throws the reported failure.
        /// </summary>
        public MobileLocation CreateMobileLocation(AuthenticatorType storageType, CancellationTokenSource cts)
        {
            var displayName = GetDisplayName(storageType);
            var mobileLocation = MobileLocation.Create(displayName, storageType, Core);

            // Starts unsignalled; WaitOne below has no timeout, so the method returns only after a
            // matching event sets it.
            ManualResetEvent manualReset = new ManualResetEvent(false);
            Exception error = null;
            EventHandler<AuthChangedEventArgs> eventHandler = (sender, e) =>
            {
                // Events for other locations pass through untouched, so parallel authentications
                // do not release this wait.
                if (e.MobileLocation.Equals(mobileLocation))
                {
                    if (e.Type != AuthEventType.Succeeded)
                    {
                        // Cancelled becomes an OperationCanceledException; any other non-success
                        // type takes the event's Error, and if that is null nothing is thrown. For
                        // example, Refreshed with no error returns the location normally.
                        error = e.Type == AuthEventType.Cancelled ? new OperationCanceledException() : e.Error;
                    }
                    manualReset.Set();
                }
            };

            // Subscribing before StartAuthentication ensures an event raised synchronously during
            // the start is still seen.
            MobileLocationEventBus.Instance.AuthChanged += eventHandler;

            mobileLocation.StartAuthentication(cts.Token);
            manualReset.WaitOne();

            // OnLocationAuthChanged also receives the same event through its own subscription, so
            // on success the location is already saved by the DAO.
            MobileLocationEventBus.Instance.AuthChanged -= eventHandler;

            if (error != null)
            {
                throw error;
            }

            return mobileLocation;
        }

        /// <summary>
        /// True only when both a current user and a user management service are present on the
        /// core.
        /// </summary>
        public bool HasUser => Core.CurrentUser != null && Core.UserManagementService != null;

        /// <summary>
        /// Maps a storage type to its localized provider label. OneDrive, OneDriveEu and
        /// OneDriveCom all share one label, and any type not listed throws.
        /// </summary>
        public static string GetDisplayName(AuthenticatorType storageType)
        {
            switch (storageType)
            {
                case AuthenticatorType.Box: return SecStrings.LAB_PROVIDER_Box;
                case AuthenticatorType.CloudMe: return SecStrings.LAB_PROVIDER_CloudMe;
                case AuthenticatorType.Cubby: return SecStrings.LAB_PROVIDER_Cubby;
                case AuthenticatorType.Dropbox: return SecStrings.LAB_PROVIDER_Dropbox;
                case AuthenticatorType.Egnyte: return SecStrings.LAB_PROVIDER_Egnyte;
                case AuthenticatorType.GoogleDrive: return SecStrings.LAB_PROVIDER_GDrive;
                case AuthenticatorType.GMX: return SecStrings.LAB_PROVIDER_GMX;
                case AuthenticatorType.GrauData: return SecStrings.LAB_PROVIDER_GrauData;
                case AuthenticatorType.HiDrive: return SecStrings.LAB_PROVIDER_HiDrive;
                case AuthenticatorType.Livedrive: return SecStrings.LAB_PROVIDER_Livedrive;
                case AuthenticatorType.OneDrive: return SecStrings.LAB_PROVIDER_OneDrive;
                case AuthenticatorType.OneDriveBusiness: return SecStrings.LAB_PROVIDER_OneDriveBusiness;
                case AuthenticatorType.SugarSync: return SecStrings.LAB_PROVIDER_SugarSync;
                case AuthenticatorType.AmazonCDrive: return SecStrings.LAB_PROVIDER_Amazon_CloudDrive;
                case AuthenticatorType.AmazonS3: return SecStrings.LAB_PROVIDER_Amazon_S3;
                case AuthenticatorType.TCloud: return SecStrings.LAB_PROVIDER_MagentaCloud;
                case AuthenticatorType.WebDAVAdv: return SecStrings.LAB_PROVIDER_WebDavAdv;
                case AuthenticatorType.WebDe: return SecStrings.LAB_PROVIDER_WebDe;
                case AuthenticatorType.ACloud: return SecStrings.LAB_PROVIDER_Storegate;
                case AuthenticatorType.Yandex: return SecStrings.LAB_PROVIDER_Yandex;
                case AuthenticatorType.Mailbox: return SecStrings.LAB_PROVIDER_Mailbox;
                case AuthenticatorType.OneDriveEu: return SecStrings.LAB_PROVIDER_OneDrive;
                case AuthenticatorType.OneDriveCom: return SecStrings.LAB_PROVIDER_OneDrive;
                case AuthenticatorType.CloudSafe: return SecStrings.LAB_PROVIDER_CloudSafe;
                default: throw new Exception("Unknown or deprecated Storage Type is used" + storageType);
            }
        }

        /// <summary>
        /// The bus handler is removed before the core is disposed, so no auth event reaches this
        /// instance while its core is being torn down.
        /// </summary>
        public void Dispose()
        {
            MobileLocationEventBus.Instance.AuthChanged -= OnLocationAuthChanged;
            Disposable.Dispose();
        }
    }
}
