/*
 * Pairs each of the four delegate callbacks with an observable of the same event; settings changes
 * carry only Unit.
 */
using System;
using System.Reactive;

namespace Rentevia.Core
{
    public interface IRenteviaCoreDelegateRouter : IRenteviaCoreDelegate
    {
        IObservable<Unit> SettingsChanged { get; }
        IObservable<UserChangedContext> UserWillChange { get; }
        IObservable<UserChangedContext> UserDidChange { get; }
        IObservable<ConnectionState> RenteviaConnectionStateChanged { get; }
    }
}
