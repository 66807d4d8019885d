/*
 * Base for services that link mobile storage locations to accounts. The constructor restores saved
 * locations into the DAO, routes user, settings and connection-state streams from the core router
 * into overridable handlers that forward to the delegate, and listens on the mobile-location event
 * bus for authentication results. Those results are saved to or removed from the DAO and reported
 * on the storage event bus. CreateMobileLocation blocks its caller while authentication of a new
 * location runs.
 */
using Rentevia.Core.Dao;
using Rentevia.Core.Location;
using Rentevia.Core.Rx;
using Rentevia.UI.WPF;
using Reactive.Bindings.Extensions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Enumerations;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Collections.Generic;
using System.Threading;
using Rentevia.Core.Location.EventBus;
using Rentevia.Core.Location.EventBus.Events;
using Rentevia.Core.Location.Enumeration;

namespace Rentevia.Core
{
    public abstract class AbstractLocationService : IDisposable
    {
        /// <summary>
        /// Holds every Rx subscription made in the constructor, plus any a subclass adds through
        /// Disposable, so Dispose releases them together.
        /// </summary>
        private readonly CompositeDisposable _disposable = new CompositeDisposable();
        protected readonly ProtectionService ProtectionService = BCApp.ServicesHolder.ProtectionService;
        protected readonly LifecycleService LifecycleService = BCApp.ServicesHolder.LifecycleService;
        protected readonly IRenteviaBaseDelegate Delegate;
        protected readonly DaoFactory DaoFactory;

        protected AbstractLocationService(IRenteviaBaseDelegate @delegate, IRenteviaCoreDelegateRouter coreDelegate)
        {
            Delegate = @delegate;
            DaoFactory = new DaoFactory();
            // Loads persisted locations into the DAO's map before any subscription is made, so
            // lookups and auth handlers see them from the start.
            DaoFactory.MobileLocationDao.RestoreFromDatabase();
            
            Disposable.Add(coreDelegate.UserDidChange.Subscribe(OnUserDidChange));
            Disposable.Add(coreDelegate.UserWillChange.Subscribe(OnUserWillChange));
            Disposable.Add(coreDelegate.SettingsChanged.Subscribe(OnSettingsChanged));

            // DistinctUntilChanged drops repeated states, so the delegate hears only actual
            // transitions; each passing value is logged first.
            Disposable.Add(coreDelegate.RenteviaConnectionStateChanged
                .DistinctUntilChanged()
                .Log(@"RenteviaConnectionStateChanged")
                .Subscribe(OnRenteviaConnectionStateChanged));

            // This handler is detached in Dispose so the event bus does not keep this instance
            // alive.
            MobileLocationEventBus.Instance.AuthChanged += AuthChanged;
        }

        protected CompositeDisposable Disposable => _disposable;

        /// <summary>
        /// Success and refresh save the location, failure removes it, and cancellation leaves the
        /// DAO as it is; each case then reports its outcome on the storage event bus, and an
        /// unknown type throws.
        /// </summary>
        private void AuthChanged(object sender, AuthChangedEventArgs e)
        {
            switch (e.Type)
            {
                case AuthEventType.Succeeded:
                    DaoFactory.MobileLocationDao.CreateOrUpdate(e.MobileLocation);
                    StorageEventBus.Instance.OnStorageAuthCompletion(
                        new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Succeeded));
                    break;
                case AuthEventType.Refreshed:
                    DaoFactory.MobileLocationDao.CreateOrUpdate(e.MobileLocation);
                    StorageEventBus.Instance.OnStorageAuthCompletion(
                        new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Refreshed));
                    break;
                case AuthEventType.Cancelled:
                    StorageEventBus.Instance.OnStorageAuthCompletion(
                        new StorageAuthCompletionEventArgs(StorageAuthCompletionState.Cancelled));
                    break;
                case AuthEventType.FailedWithError:
                    DaoFactory.MobileLocationDao.Remove(e.MobileLocation);
                    StorageEventBus.Instance.OnStorageAuthCompletion(
                        new StorageAuthCompletionEventArgs(e.Error));
                    break;
                default:
                    throw new ArgumentException("Unknown authentication event type");
            }
        }
#region LocationServiceDelegate

        protected virtual void OnUserWillChange(UserChangedContext userChangedContext)
        {
            Delegate.OnUserWillChange(userChangedContext);
        }

        protected virtual void OnUserDidChange(UserChangedContext userChangedContext)
        {
            // Clears every stored location when the session was invalidated or switched, before
            // the delegate is told, so locations do not carry over to another account.
            if (userChangedContext.Invalidated || userChangedContext.Switched)
            {
                DaoFactory.MobileLocationDao.RemoveAll();
            }
            Delegate.OnUserDidChange(userChangedContext);
        }

        protected virtual void OnSettingsChanged()
        {
            Delegate.OnSettingsChanged();
        }

        protected virtual void OnRenteviaConnectionStateChanged(ConnectionState online)
        {
            Delegate.OnRenteviaConnectionStateChanged(online);
        }

#endregion

        protected void DeleteMobileLocation(string mobileLocationId)
        {
            if (TryFindMobileLocation(mobileLocationId, out var mobileLocation))
            {
                DaoFactory.MobileLocationDao.Remove(mobileLocation);
            }
        }

        protected bool TryFindMobileLocation(string mobileLocationId, out MobileLocation mobileLocation)
        {
            // A null id returns false with a null location without consulting the DAO map.
            if (mobileLocationId == null)
            {
                mobileLocation = null;
                return false;
            }

            return DaoFactory.MobileLocationDao.MobileLocations.TryGetValue(mobileLocationId, out mobileLocation);
        }

        /// <summary>
        /// Creates a location for the given type, starts its authentication and blocks until the
        /// bus reports success, cancellation or failure for that same location. Throws
        /// OperationCanceledException if the delegate forbids linking that type or the user
        /// cancels, and throws the reported error on failure.
        /// </summary>
        protected MobileLocation CreateMobileLocation(AuthenticatorType storageType, CancellationTokenSource cts)
        {
            var mobileLocation = MobileLocation.Create(AuthenticatorTypeHelper.GetDisplayName(storageType), storageType);

            if (!Delegate.IsAccountLinkingAllowed(storageType))
            {
                throw new OperationCanceledException();
            }

            // Starts unset; the local handler sets it once a final result arrives, and error is
            // written before Set so the waiting thread sees it after waking.
            var signal = new ManualResetEvent(false);
            Exception error = null;

            void AuthCompleted(object sender, AuthChangedEventArgs e)
            {
                // Results for any other location are ignored; only this new one can release the
                // wait.
                if (!Equals(e.MobileLocation, mobileLocation))
                {
                    return;
                }
                switch (e.Type)
                {
                    case AuthEventType.Succeeded:
                        signal.Set();
                        break;
                    // A refresh is not a final result, so the wait continues.
                    case AuthEventType.Refreshed:
                        break;
                    case AuthEventType.Cancelled:
                        error = new OperationCanceledException();
                        signal.Set();
                        break;
                    case AuthEventType.FailedWithError:
                        error = e.Error;
                        signal.Set();
                        break;
                    default:
                        throw new ArgumentException("Unknown authentication event type");
                }
            }

            // Attached before StartAuthentication so a result raised during that call is not
            // missed; the class-level AuthChanged handler sees the same events and stores the
            // location on success.
            MobileLocationEventBus.Instance.AuthChanged += AuthCompleted;

            mobileLocation.StartAuthentication(cts.Token);
            // Blocks without a timeout until one of the three final results for this location has
            // been raised.
            signal.WaitOne();
            // Detached once the wait ends, so later events no longer touch the captured signal and
            // error.
            MobileLocationEventBus.Instance.AuthChanged -= AuthCompleted;

            if (error != null)
            {
                throw error;
            }

            return mobileLocation;
        }

        public void Dispose()
        {
            MobileLocationEventBus.Instance.AuthChanged -= AuthChanged;
            Disposable.Dispose();
        }

        /// <summary>
        /// Adapts the Unit-valued SettingsChanged stream to the parameterless virtual
        /// OnSettingsChanged that subclasses override.
        /// </summary>
        private void OnSettingsChanged(Unit _)
        {
            OnSettingsChanged();
        }
    }
}
