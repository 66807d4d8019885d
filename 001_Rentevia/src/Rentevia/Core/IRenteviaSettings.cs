using Fenvivia.Common.Storage.Settings;
using System;
using System.Reactive;

namespace Rentevia.Core
{
    /// <summary>
    /// All the settings sections together. They can be reset in part through IPartialResettable.
    /// </summary>
    public interface IRenteviaSettings : IPartialResettable
    {
        IAnalyticsSettings AnalyticsSettings { get; }
        ITutorialSettings TutorialSettings { get; }
        IApplicationSettings ApplicationSettings { get; }
        IKeyServerSettings KeyServerSettings { get; }
        IVolumeSettings VolumeSettings { get; }
        IUserSettings UserSettings { get; }
        IProtectionSettings ProtectionSettings { get; }

        /// <summary>
        /// Name of the folder the program keeps its own data in; a location that holds it is the
        /// one the program runs from.
        /// </summary>
        string HashedSubPathRoot { get; }

        /// <summary>
        /// SaveAll blocks until done, while Save returns an observable that completes when saving
        /// finishes.
        /// </summary>
        void SaveAll();
        IObservable<Unit> Save();

        event EventHandler<SettingsChangedEventArgs> Changed;
        /// <summary>
        /// Raised after a reset, and the args show the reset scope.
        /// </summary>
        event EventHandler<SettingsResetEventArgs> Resetted;
    }
}
