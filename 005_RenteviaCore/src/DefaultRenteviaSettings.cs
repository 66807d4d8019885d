/*
 * Holds the process-wide set of settings objects, loads them from SettingsStorage or creates
 * defaults, and writes each one back whenever it raises PropertyChanged. The single instance is
 * built during type initialization: the constructor loads or creates every settings object, falls
 * back to defaults if loading throws, and only then attaches change listeners. Reflection over the
 * declared settings-typed properties gives the list that saving, resetting and listener setup all
 * iterate. Outside code learns of changes and resets through the Changed and Resetted events.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using Rentevia.Core.Location;
using Rentevia.Session;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Settings;
using Fenvivia.Common.Logging;

namespace Rentevia.Core
{
    /// <summary>
    /// Default Rentevia code settings.
    /// </summary>
    public class DefaultRenteviaSettings : IRenteviaSettings, IPartialResettable, IResettable
    {
        #region fields

        /// <summary>
        /// Built once when the type is initialized, so the whole load-or-create sequence of the
        /// constructor runs then, and Instance returns this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly static IRenteviaSettings SINGLETON = new DefaultRenteviaSettings();

        /// <summary>
        /// Unlike the other settings fields, this one also has a public setter that swaps
        /// listeners, raises Changed and saves; the load and create paths write the field directly
        /// and skip those steps.
        /// </summary>
        IAnalyticsSettings _analyticsSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ITutorialSettings _tutorialSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IApplicationSettings _applicationSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IKeyServerSettings _keyServerSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IVolumeSettings _volumeSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IUserSettings _userSettings;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        IProtectionSettings _protectionSettings;

        #endregion fields

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultRenteviaSettings"/> class.
        /// </summary>
        private DefaultRenteviaSettings()
        {
            // All setup happens here, so any reader of Instance already gets settings that are
            // loaded or defaulted and have listeners attached.
            Initialize();
        }

        #endregion ctors

        #region methods

        /// <summary>
        /// Gets all setting instances
        /// </summary>
        /// <returns>The settings instances</returns>
        private ISettings[] GetSettingsInstances()
        {
            // Picks every declared property, static or instance, whose declared type is assignable
            // to ISettings, and reads its value from this object. Values can be null until loading
            // finishes. Reflection gives no guaranteed property order, so callers must not depend
            // on the order of the returned array.
            return GetType().GetTypeInfo().DeclaredProperties.Where(x => typeof(ISettings).IsAssignableFrom(x.PropertyType)).Select(GetSettingsProperty).Cast<ISettings>().ToArray();
        }

        #endregion methods

        #region properties

        /// <summary>
        /// Gets the singleton.
        /// </summary>
        public static IRenteviaSettings Instance { get { return SINGLETON; } }

        /// <summary>
        /// Analytics settings
        /// </summary>
        public IAnalyticsSettings AnalyticsSettings
        {
            get
            {
                var settings = _analyticsSettings;

                return settings;
            }
            set
            {
                // The outgoing instance is detached first so it no longer triggers saves, and so
                // that assigning the same instance again still leaves exactly one handler
                // attached.
                if(_analyticsSettings != null)
                {
                    _analyticsSettings.PropertyChanged -= OnSettingsPropertyChanged;
                }

                _analyticsSettings = value;

                if (_analyticsSettings != null)
                {
                    _analyticsSettings.PropertyChanged += OnSettingsPropertyChanged;
                }

                // Unlike assignments made while loading, a public assignment raises Changed and
                // persists the new instance at once.
                NotifySettingsChanged((ISettings)this.AnalyticsSettings);
                SettingsStorage.Save(_analyticsSettings);
            }
        }

        /// <summary>
        /// Tutorial settings
        /// </summary>
        public ITutorialSettings TutorialSettings
        {
            get
            {
                return _tutorialSettings;
            }
            // The remaining settings have private setters, so only the load and create paths in
            // this class replace them, and those paths touch neither listeners nor storage.
            private set
            {
                _tutorialSettings = value;
            }
        }

        /// <summary>
        /// Application settings
        /// </summary>
        public IApplicationSettings ApplicationSettings
        {
            get
            {
                return _applicationSettings;
            }
            private set
            {
                _applicationSettings = value;
            }
        }

        /// <summary>
        /// Key server settings
        /// </summary>
        public IKeyServerSettings KeyServerSettings
        {
            get
            {
                return _keyServerSettings;
            }
            private set
            {
                _keyServerSettings = value;
            }
        }

        /// <summary>
        /// Volume settings
        /// </summary>
        public IVolumeSettings VolumeSettings
        {
            get
            {
                return _volumeSettings;
            }
            private set
            {
                _volumeSettings = value;
            }
        }

        /// <summary>
        /// User settings
        /// </summary>
        public IUserSettings UserSettings
        {
            get
            {
                return _userSettings;
            }
            private set
            {
                _userSettings = value;
            }
        }

        /// <summary>
        /// Protection settings
        /// </summary>
        public IProtectionSettings ProtectionSettings
        {
            get
            {
                return _protectionSettings;
            }
            private set
            {
                _protectionSettings = value;
            }
        }

        private void Initialize()
        {
            Log.Settings.Info("=== STARTED INITIALIZING SETTINGS =======================================");

            // If anything is stored, the load path is taken; otherwise every settings object
            // starts from SettingsStorage.Create.
            if (SettingsStorage.AnyStored())
            {
                Log.Settings.Info("Loading SettingsStorage...");
                // Any exception while loading, including the deliberate NullReferenceException for
                // a missing settings object and failures inside ResetSession, discards what was
                // loaded and recreates every settings object from defaults.
                try
                {
                    LoadAllSettings();
                }
                catch (Exception exception)
                {
                    Log.Settings.Error(exception);
                    Log.Settings.Error("Failed loading SettingsStorage, restoring default...");
                    CreateAllSettings();
                }
            }
            else
            {
                Log.Settings.Info("SettingsStorage not found, using defaults...");
                CreateAllSettings();
            }

            // Listeners are attached last so they go to the final instances, not to ones that a
            // failed load left behind and CreateAllSettings then replaced.
            SetupListeners();
        }

        /// <summary>
        /// Saves all settings instances
        /// </summary>
        public void SaveAll()
        {
            // Saves each instance in turn; an exception from storage ends the loop, so later
            // instances stay unsaved.
            foreach (var settings in GetSettingsInstances())
            {
                SettingsStorage.Save(settings);
            }
        }

        /// <summary>
        /// Saves all setting instances asynchronous.
        /// </summary>
        public IObservable<Unit> Save()
        {
            // Observable.Create defers the work: nothing is saved until something subscribes, and
            // each subscription saves everything again on the subscribing thread and then
            // completes without emitting a value.
            var saveAsync = Observable.Create<Unit>(observer =>
            {
                SaveAll();

                observer.OnCompleted();
                return Disposable.Empty;
            });

            return saveAsync;
        }

        /// <summary>
        /// Resets all settings to default.
        /// </summary>
        public void Reset()
        {
            // Handlers are detached first so that PropertyChanged events raised during the reset
            // do not each save and raise Changed through OnSettingsPropertyChanged.
            RemoveListeners();
            // Every settings instance must implement IResettable; the cast throws for any that
            // does not.
            foreach (var settings in GetSettingsInstances())
            {
                ((IResettable)settings).Reset();
            }

            // Caches are cleared and listeners reattached before Resetted is raised, so its
            // handlers see reset settings with change tracking already active.
            CacheFactory.ResetCaches();
            SetupListeners();
            NotifySettingsResetted(ResetType.Reset);
            Log.Settings.Info(() => Resources.SettingsWereSuccessfullyCleared);
        }

        /// <summary>
        /// Resets all partial settings (<see cref="IPartialResettable"/> to default.
        /// </summary>
        public void ResetUser()
        {
            // Only instances that implement IPartialResettable take part. Listeners stay attached
            // here, so property changes made during the partial reset are saved and reported as
            // usual.
            foreach (var settings in GetSettingsInstances().OfType<IPartialResettable>())
            {
                settings.ResetUser();
            }

            // Caches are cleared for a user reset but not for a session reset.
            CacheFactory.ResetCaches();
            NotifySettingsResetted(ResetType.ResetUser);
            Log.Settings.Info(() => Resources.SettingsWereSuccessfullyCleared, () => Resources.User);
        }

        /// <summary>
        /// Works like ResetUser but calls ResetSession on each partially resettable instance,
        /// leaves the caches as they are and reports ResetType.ResetSession.
        /// </summary>
        public void ResetSession()
        {
            foreach (var settings in GetSettingsInstances().OfType<IPartialResettable>())
            {
                settings.ResetSession();
            }

            NotifySettingsResetted(ResetType.ResetSession);
            Log.Settings.Info(() => Resources.SettingsWereSuccessfullyCleared, () => Resources.Session);
        }

        private void LoadAllSettings()
        {
            // Each Load result goes through a private setter, so nothing is saved or reported
            // while loading.
            TutorialSettings = SettingsStorage.Load<TutorialSettings>();
            ApplicationSettings = SettingsStorage.Load<ApplicationSettings>();

            KeyServerSettings = SettingsStorage.Load<KeyServerSettings>();

            VolumeSettings = SettingsStorage.Load<VolumeSettings>();
            UserSettings = SettingsStorage.Load<UserSettings>();

            // Protection settings are the only ones allowed to be missing from storage; whether
            // they were found also decides the session reset below.
            var didLoadProtectionSettings = SettingsStorage.TryLoad(out ProtectionSettings protectionSettings);

            ProtectionSettings = didLoadProtectionSettings ? protectionSettings : SettingsStorage.Create<ProtectionSettings>();

            _analyticsSettings = SettingsStorage.Load<AnalyticsSettings>();

            // A null from any Load is turned into an exception so that Initialize falls back to
            // defaults for all settings.
            var anySettingsMissing = GetSettingsInstances().Any(x => x == null);
            if(anySettingsMissing)
            {
                throw new NullReferenceException();
            }

            // The session is reset only when protection settings had to be created and the stored
            // application version parses to more than 2.10.542.0. For example "2.10.543"
            // qualifies, but "2.10.542" does not, because its missing revision is -1 and compares
            // below 0; text that does not parse never qualifies.
            var shouldResetSession = !didLoadProtectionSettings && Version.TryParse(ApplicationSettings.CurrentVersion, out var currentVersion) && currentVersion > new Version(2, 10, 542, 0);

            if (shouldResetSession)
            {
                // This runs before SetupListeners and before the instance can be reached through
                // Instance, so no Resetted subscriber can exist yet and no listener of this class
                // reacts to the changes it makes.
                ResetSession();
            }
        }

        private void CreateAllSettings()
        {
            TutorialSettings = SettingsStorage.Create<TutorialSettings>();
            ApplicationSettings = SettingsStorage.Create<ApplicationSettings>();

            KeyServerSettings = SettingsStorage.Create<KeyServerSettings>();
            VolumeSettings = SettingsStorage.Create<VolumeSettings>();
            UserSettings = SettingsStorage.Create<UserSettings>();

            ProtectionSettings = SettingsStorage.Create<ProtectionSettings>();

            // As in the load path, the field is assigned directly, so creating defaults raises no
            // Changed event.
            _analyticsSettings = SettingsStorage.Create<AnalyticsSettings>();
        }

        private void SetupListeners()
        {
            // Only instances that implement INotifyPropertyChanged get the handler. Calling this
            // twice without RemoveListeners in between would attach the handler twice and save
            // twice per change.
            foreach (var setting in GetSettingsInstances().OfType<INotifyPropertyChanged>())
            {
                setting.PropertyChanged += OnSettingsPropertyChanged;
            }
        }

        private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A sender that is not ISettings becomes null here. The whole settings object is saved
            // on every single property change, and then Changed is raised.
            var savable = sender as ISettings;
            SettingsStorage.Save(savable);

            NotifySettingsChanged(savable);
        }

        private void RemoveListeners()
        {
            // Mirrors SetupListeners; Reset calls the two around its reset loop.
            foreach (var setting in GetSettingsInstances().OfType<INotifyPropertyChanged>())
            {
                setting.PropertyChanged -= OnSettingsPropertyChanged;
            }
        }

        #region IRenteviaSettings

        /// <summary>
        /// Occurs when a new value for an setting property is getting saved.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event EventHandler<SettingsChangedEventArgs> Changed;

        /// <summary>
        /// Occurs when settings were set to default.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event EventHandler<SettingsResetEventArgs> Resetted;

        /// <summary>
        /// Taken as is from the shared settings helper's folder name.
        /// </summary>
        public string HashedSubPathRoot => Fenvivia.Common.Net4.Helpers.SettingsHelper.SettingsFolderName;

        /// <summary>
        /// Notifies the settings changed.
        /// </summary>
        /// <param name="savable">The savable.</param>
        private void NotifySettingsChanged(ISettings savable)
        {
            // If there are no subscribers, the null-conditional call raises nothing.
            Changed?.Invoke(this, new SettingsChangedEventArgs(savable));
        }

        /// <summary>
        /// Notifies the settings resetted.
        /// </summary>
        private void NotifySettingsResetted(ResetType resetType)
        {
            Resetted?.Invoke(this, new SettingsResetEventArgs(resetType));
        }

        private object GetSettingsProperty(PropertyInfo propertyInfo)
        {
            // Reads the property from this instance; for a static property the target is ignored.
            return propertyInfo.GetValue(this);
        }

        #endregion IRenteviaSettings
        #endregion
    }
}
