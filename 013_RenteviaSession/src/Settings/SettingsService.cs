/*
 * Creates, checks for and loads the per-user settings objects for the application, key server,
 * root folders, volume and tutorial. Each kind follows one pattern. A Create method builds
 * defaults from Internals resource strings, a ...Stored method asks whether that kind's JSON file
 * exists, and a Load method deserializes the file through the generic helpers and marks the result
 * Loaded. Stored and Load derive the same path from the type name, so callers check Stored before
 * calling Load. Some Create methods call Save and others return unsaved objects, as noted at each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Common.Types;
using Rentevia.Core.Exceptions;
using Rentevia.Core.ISessions.ISettings;
using Rentevia.Resources;
using Rentevia.Session.ProviderLoader;
using Rentevia.Session.RootFolders;
using Newtonsoft.Json;

namespace Rentevia.Session.Settings
{
    public class SettingsService : ISettingsService
    {
        #region Application

        public IApplicationSettings CreateApplicationSettings()
        {
            // Defaults come from Internals resource strings. bool.Parse accepts only "true" or
            // "false" in any letter case and throws FormatException otherwise. Culture is taken
            // from the calling thread at creation time.
            var applicationSettings = new ApplicationSettings
            {
                AdvancedSettingsVisible = bool.Parse(Internals.DefaultAdvancedSettingsVisible),
                CheckForUpdates = bool.Parse(Internals.DefaultCheckForUpdates),
                CollectUsageData = bool.Parse(Internals.DefaultCollectUsageData),
                Culture = System.Threading.Thread.CurrentThread.CurrentCulture,
                Loaded = true
            };

            // Raises the global first-login flag as a side effect, and the returned settings are
            // not saved here.
            Rentevia.Core.Flags.IS_FIRST_LOGIN = true;

            return applicationSettings;
        }

        public bool ApplicationSettingsStored()
        {
            return Stored<ApplicationSettings>();
        }

        public IApplicationSettings LoadApplicationSettings()
        {
            var applicationSettings = Load<ApplicationSettings>();

            // Loaded is forced to true after deserialization whatever the JSON held, and every
            // Load... wrapper below does the same.
            applicationSettings.Loaded = true;

            return applicationSettings;
        }

        #endregion

        #region KeyServer

        /// <summary>
        /// Points at the default host and saves at once, unlike CreateKeyServerSettingsTransient,
        /// which returns the same Uri unsaved and with RequiresAuth set.
        /// </summary>
        public IKeyServerSettings Create()
        {
            var keyServerSettings = new KeyServerSettings() { Uri = Internals.KeyServerDefaultHost };
            keyServerSettings.Save();
            keyServerSettings.Loaded = true;
            return keyServerSettings;
        }

        /// <summary>
        /// Creates a volatile <see cref="KeyServerSettings"/> as used for connecting to cloud based Rentevia Key Servers. For local Key Servers, <see cref="GetKeyServerSettings"/> has to be used to obtain the correct data.
        /// </summary>
        /// <returns>The cloud based key server settings.</returns>
        public IKeyServerSettings CreateKeyServerSettingsTransient()
        {
            return new KeyServerSettings()
            {
                Uri = Internals.KeyServerDefaultHost,
                Loaded = true,
                RequiresAuth = true
            };
        }

        public ValidationResult<IKeyServerSettings> GetKeyServerSettings(string localKeyServerPath)
        {
            // The Uri is the local scheme prefix concatenated with the given path, and no auth
            // data is kept. Nothing is checked, so a null or empty path passes straight through.
            var keyServerSettings = new KeyServerSettings()
            {
                Path = localKeyServerPath,
                IsLocal = true,
                Uri = Internals.ServerSchemeLocal + localKeyServerPath,
                AuthData = string.Empty,
                HasAuthData = false,
                RequiresAuth = false
            };

            // Only ReturnValue is filled, and every other ValidationResult member keeps its
            // default.
            return new ValidationResult<IKeyServerSettings>
            {
                ReturnValue = keyServerSettings
            };
        }

        public bool KeyServerSettingsStored()
        {
            return Stored<KeyServerSettings>();
        }

        public IKeyServerSettings LoadKeyServerSettings()
        {
            var keyServerSettings = Load<KeyServerSettings>();
            keyServerSettings.Loaded = true;

            return keyServerSettings;
        }

        #endregion

        #region RootFolder

        public IRootFolderSettings CreateRootFolderSettings()
        {
            var rootFolders = new List<SerializableProviderFolder>();

            // Adds one enabled entry per provider loader whose IsAvailable() returns true at this
            // moment. Unavailable providers get no entry, so the list is empty when none are
            // available.
            foreach (var providerLoader in AbstractProviderLoader.Implementations)
            {
                if (providerLoader.IsAvailable())
                {
                    rootFolders.Add(new SerializableProviderFolder()
                    {
                        Enabled = true,
                        Id = providerLoader.ID
                    });
                }
            }

            var rootFolderSettings = new RootFolderSettings
            {
                StoredProviderRootFolders = rootFolders,
                Loaded = true
            };

            rootFolderSettings.Save();

            return rootFolderSettings;
        }

        public bool RootFolderSettingsStored()
        {
            return Stored<RootFolderSettings>();
        }

        public IRootFolderSettings LoadRootFolderSettings()
        {
            var rootFolderSettings = Load<RootFolderSettings>();
            rootFolderSettings.Loaded = true;

            return rootFolderSettings;
        }

        #endregion

        #region Volume

        public IVolumeSettings CreateVolumeSettings()
        {
            var volumeSettings = new VolumeSettings
            {
                BlockSize = int.Parse(Internals.DefaultBlockSize),
                EncryptionAlgorithm = Internals.AvailableEncryptionAlgorithms.Split('|').Select(s =>
                {
                    var splitted = s.Split('-');
                    return new EncryptionAlgorithm(splitted[0], int.Parse(splitted[1]));
                }).ToList().Last(),
                FileNameEncryptionEnabled = true,
                HideDotFilesAndFolders = bool.Parse(Internals.DefaultHideDotFilesAndFolders),
                Label = Internals.DefaultVolumeLabel,
                LongPathsEnabled = bool.Parse(Internals.DefaultLongPathsEnabled),
                MountAsFixedEnabled = bool.Parse(Internals.DefaultMountAsFixedEnabled),
                MountForAllUsersEnabled = bool.Parse(Internals.DefaultMountForAllUsersEnabled),
                MountInMountManagerEnabeld = bool.Parse(Internals.DefaultMountInMountManagerEnabeld),
                DontConfirmPlaintextOperation = false
            };

            // Candidate letters run from a through y, because the loop stops before 'z'.
            var temp = new List<string>();

            for (int i = Convert.ToInt16('a'); i < Convert.ToInt16('z'); i++)
            {
                temp.Add(((char)i) + "");
            }

            foreach (var d in DriveInfo.GetDrives())
            {
                // Removes each existing drive's first name character, lowercased, from the
                // candidates.
                temp.Remove(d.Name.Substring(0, 1).ToLower());
            }

            // First preference is x, then y. With C:, D: and X: in use the result is "Y:\".
            for (var j = Convert.ToInt16('x'); j < Convert.ToInt16('z'); j++)
            {
                if (temp.Contains(((char)j) + ""))
                {
                    volumeSettings.DriveLetter = (((char)j) + ":\\").ToUpper();
                    break;
                }
            }

            if (string.IsNullOrWhiteSpace(volumeSettings.DriveLetter))
            {
                // The fallback walks downward from x to a, so with x and y both taken it picks w,
                // then v, and so on.
                for (var j = Convert.ToInt16('x'); j > Convert.ToInt16('a') - 1; j--)
                {
                    if (temp.Contains(((char)j) + ""))
                    {
                        volumeSettings.DriveLetter = (((char)j) + ":\\").ToUpper();
                        break;
                    }
                }
            }

            // Reached only when every candidate from a to y is in use.
            if (string.IsNullOrWhiteSpace(volumeSettings.DriveLetter))
            {
                throw new NoFreeDriveLetterException();
            }

            volumeSettings.Loaded = true;
            // Save runs after Loaded is set. The VolumeSettings constructor has already called
            // Save once, before these defaults were assigned.
            volumeSettings.Save();

            return volumeSettings;
        }

        public bool VolumeSettingsStored()
        {
            return Stored<VolumeSettings>();
        }

        public IVolumeSettings LoadVolumeSettings()
        {
            var volumeSettings = Load<VolumeSettings>();
            volumeSettings.Loaded = true;

            return volumeSettings;
        }

        public void DeleteAll()
        {
            // Resets the application settings store through Reset(). Nothing in this method
            // removes the per-type JSON files that Stored and Load use.
            Session.Properties.Settings.Default.Reset();
        }

        #endregion

        #region Tutorial

        public ITutorialSettings CreateTutorialSettings()
        {
            // Returns fresh, unsaved tutorial settings with every step flag false.
            return new TutorialSettings { Loaded = true };
        }

        public bool TutorialSettingsStored()
        {
            return Stored<TutorialSettings>();
        }

        public ITutorialSettings LoadTutorialSettings()
        {
            var tutorialSettings = Load<TutorialSettings>();
            tutorialSettings.Loaded = true;

            return tutorialSettings;
        }

        #endregion

        #region Helpers

        public bool Stored<T>()
        {
            // The path is LocalApplicationData, then Internals.AppDataFolder, then the type name
            // with Reflection.ClassSuffix removed, lowercased and given
            // Reflection.ConfigFileExtension. Renaming a settings class therefore changes the file
            // it maps to.
            return File.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Internals.AppDataFolder, typeof(T).Name.Replace(Reflection.ClassSuffix, string.Empty).ToLower() + Reflection.ConfigFileExtension));
        }

        public T Load<T>()
        {
            // Builds the same path as Stored. File.ReadAllText throws if the file or folder is
            // missing. Json.NET creates T through its public parameterless constructor, so
            // constructor side effects run during loading.
            var json = File.ReadAllText(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Internals.AppDataFolder, typeof(T).Name.Replace(Reflection.ClassSuffix, string.Empty).ToLower() + Reflection.ConfigFileExtension));
            // A JSON body of null deserializes to null, and each Load... wrapper then throws
            // NullReferenceException on its Loaded assignment.
            return JsonConvert.DeserializeObject<T>(json);
        }

        #endregion
    }
}
