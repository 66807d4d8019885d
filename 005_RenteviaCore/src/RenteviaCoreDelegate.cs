/*
 * Relays settings, user and connection-state notifications from callers of the On methods to
 * subscribers of the matching observables. Each notification passes through an Rx Subject, which
 * delivers it synchronously to current subscribers only. Late subscribers get no earlier values,
 * and the subjects are never completed.
 */
using System;
using System.Reactive;
using System.Reactive.Subjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Storage;
using Rentevia.Core.Location;

namespace Rentevia.Core
{
    /// <summary>
    /// Default RenteviaCoreDelegate implementation
    /// </summary>
    public class RenteviaCoreDelegate : IRenteviaCoreDelegateRouter, IRenteviaCoreDelegate
    {
        readonly Subject<Unit> _settingsChanged;
        readonly Subject<UserChangedContext> _userWillChange;
        readonly Subject<UserChangedContext> _userDidChange;
        readonly Subject<ConnectionState> _renteviaConnectionStateChanged;

        public RenteviaCoreDelegate()
        {
            _settingsChanged = new Subject<Unit>();
            _userWillChange = new Subject<UserChangedContext>();
            _userDidChange = new Subject<UserChangedContext>();
            _renteviaConnectionStateChanged = new Subject<ConnectionState>();
        }

        /// <summary>
        /// Exposed as IObservable so subscribers cannot push values themselves; only the On methods
        /// do that.
        /// </summary>
        public IObservable<Unit> SettingsChanged
        {
            get { return _settingsChanged; }
        }

        public IObservable<UserChangedContext> UserWillChange
        {
            get { return _userWillChange; }
        }

        public IObservable<UserChangedContext> UserDidChange
        {
            get { return _userDidChange; }
        }

        public IObservable<ConnectionState> RenteviaConnectionStateChanged
        {
            get { return _renteviaConnectionStateChanged; }
        }

        public void OnSettingsChanged()
        {
            // Carries no payload, so subscribers must read the settings themselves.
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

        /// <summary>
        /// Nothing in this class makes will-change come before did-change; that order depends only
        /// on the order in which callers invoke these methods.
        /// </summary>
        public void OnUserWillChange(UserChangedContext userChangedContext)
        {
            _userWillChange.OnNext(userChangedContext);
        }
    }
}
