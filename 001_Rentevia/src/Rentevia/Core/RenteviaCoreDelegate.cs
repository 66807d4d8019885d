/*
 * Relays settings, user-change and connection-state notifications from callers of the On methods
 * to subscribers of the matching observables, with one Rx subject per event. Each On call pushes
 * its value synchronously to the observers subscribed at that moment; nothing is buffered or
 * replayed, and no subject is completed here.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;

namespace Rentevia.Core
{
    public class RenteviaCoreDelegate : IRenteviaCoreDelegateRouter, IRenteviaCoreDelegate
    {
        /// <summary>
        /// Unit carries no data, so a settings signal only says that a change happened.
        /// </summary>
        private readonly Subject<Unit> _settingsChanged;
        private readonly Subject<UserChangedContext> _userWillChange;
        private readonly Subject<UserChangedContext> _userDidChange;
        private readonly Subject<ConnectionState> _renteviaConnectionStateChanged;

        public RenteviaCoreDelegate()
        {
            _settingsChanged = new Subject<Unit>();
            _userWillChange = new Subject<UserChangedContext>();
            _userDidChange = new Subject<UserChangedContext>();
            _renteviaConnectionStateChanged = new Subject<ConnectionState>();
        }

        public IObservable<Unit> SettingsChanged => _settingsChanged;
        /// <summary>
        /// Will and did are separate streams, so listeners can react both before and after a user
        /// change; their order rests on the caller calling OnUserWillChange first.
        /// </summary>
        public IObservable<UserChangedContext> UserWillChange => _userWillChange;
        public IObservable<UserChangedContext> UserDidChange => _userDidChange;
        public IObservable<ConnectionState> RenteviaConnectionStateChanged => _renteviaConnectionStateChanged;

        public void OnSettingsChanged()
        {
            _settingsChanged.OnNext(Unit.Default);
        }

        public void OnRenteviaConnectionStateChanged(ConnectionState connectionState)
        {
            _renteviaConnectionStateChanged.OnNext(connectionState);
        }

        public void OnUserDidChange(UserChangedContext userChangedContext)
        {
            _userDidChange.OnNext(userChangedContext);
        }

        public void OnUserWillChange(UserChangedContext userChangedContext)
        {
            _userWillChange.OnNext(userChangedContext);
        }
    }
}
