using System;
using Newtonsoft.Json;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;

namespace Fenvivia.Common.Storage.Settings
{
    /// <summary>
    ///     Used to save / manage settings provided by the WPF frontend locally.
    /// </summary>
    public static class SettingsStorage
    {
        #region Static fields

        /// <summary>
        /// One lock serialises reads, writes and deletes within this process only. It does not
        /// guard against another process using the same files.
        /// </summary>
        private static readonly object Lock = new object();
        /// <summary>
        /// Save and load share this binder, so type names written on save resolve through the same
        /// rules on load.
        /// </summary>
        private static readonly SettingsSerializationBinder Binder = new SettingsSerializationBinder();

        #endregion

        #region Private Helper-Methods

        private static string GetSettingsFolder()
        {
            return Directory.GetSpecialDirectory(SpecialFolder.RenteviaSettings);
        }

        #endregion

        /// <summary>
        ///     Returns true if settings are stored.
        /// </summary>
        public static bool AnyStored()
        {
            lock (Lock)
            {
                // Only the folder is checked, so an empty settings folder still counts as stored.
                return Directory.Exists(GetSettingsFolder());
            }
        }

        /// <summary>
        ///     Stores given <paramref name="content" />.
        /// </summary>
        /// <param name="content">The settings that shall be stored</param>
        public static void Save<T>(T content) where T : ISettings
        {
            // TypeNameHandling.Objects writes a "$type" entry on every object. TryLoad must read
            // with the same settings.
            Save(content.Id,
                JsonConvert.SerializeObject(content, Formatting.Indented, new JsonSerializerSettings
                {
                    SerializationBinder = Binder, TypeNameHandling = TypeNameHandling.Objects
                }),
                content.Encrypted);
        }

        /// <summary>
        ///     Deletes stored settings for the file with the given id <paramref name="id" />.
        /// </summary>
        /// <param name="id">The identifier of the datastore</param>
        public static void Remove(string id)
        {
            lock (Lock)
            {
                File.Delete(GetSettingsPath(id), false);
            }
        }

        /// <summary>
        /// Only for internal / testing purpose.
        /// Use Save(T content) instead.
        /// </summary>
        [Obsolete("Only for legacy migration / internal use. Use Save<T>([NotNull] T content) instead")]
        public static void Save(string id, string contentJson, bool encrypt)
        {
            lock (Lock)
            {
                // Content is logged only when it is not protected. Protected saves log null in its
                // place.
                Log.Settings.Info($"Saving \"{id}\" as JSON.", new {contentJson = encrypt ? null : contentJson, encrypt});
                if (encrypt)
                {
                    // Protection happens before the write, so protected settings never reach the
                    // file in plain form.
                    contentJson = ProtectedData.Protect(contentJson);
                }

                // The folder is created first so that the first save on a fresh profile succeeds.
                Directory.CreateIfNotExists(GetSettingsFolder());
                File.WriteAllText(GetSettingsPath(id), contentJson);
            }
        }

        /// <summary>
        /// Only for internal / testing purpose.
        /// Use bool TryLoad&lt;T&gt;(out T settings) instead.
        /// </summary>
        [Obsolete("Only for legacy migration / internal use. Use bool TryLoad<T>(out T settings) instead")]
        public static string Load(string id, bool encrypt)
        {
            lock (Lock)
            {
                var contentJson = File.ReadAllText(GetSettingsPath(id));
                if (encrypt)
                {
                    // The flag must match how the file was saved. Reading a protected file with
                    // false returns the protected text unchanged.
                    return ProtectedData.Unprotect(contentJson, true);
                }

                return contentJson;
            }
        }

        /// <summary>
        ///     Returns true if any settings file with given <paramref name="id" /> is stored.
        /// </summary>
        public static bool Stored(string id)
        {
            lock (Lock)
            {
                return File.Exists(GetSettingsPath(id));
            }
        }

        /// <summary>
        ///     Returns true if any settings file with given <typeparamref name="T" /> type is stored.
        /// </summary>
        public static bool Stored<T>() where T : ISettings, new()
        {
            return Stored(new T().Id);
        }


        /// <summary>
        ///     Tries to load settings with the given <typeparamref name="T" /> type into <paramref name="settings" />.
        /// </summary>
        /// <returns>True if operation was successful and <paramref name="settings" /> now contains the deserialized instance.</returns>
        public static bool TryLoad<T>(out T settings) where T : ISettings, new()
        {
            // Starts as null so the catch can still log something when the constructor or the Id
            // getter throws.
            string id = null;
            bool encrypt;

            try
            {
                var instance = new T();
                id = instance.Id;
                encrypt = instance.Encrypted;
            }
            catch
            {
                Log.Settings.Info($"Failed to identify type for {typeof(T).Name}, skipping…", id);
                settings = default;
                return false;
            }

            Log.Settings.Info($"Loading \"{id}\"", null);

            // A missing file is an expected outcome, so this returns false without logging an
            // error.
            if (!Stored(id))
            {
                Log.Settings.Warn($"{id} not stored", null);
                settings = default;
                return false;
            }

            try
            {
                var json = Load(id, encrypt);
                var s = JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Objects, SerializationBinder = Binder
                });
                Log.Settings.Info(() => $"Loaded \"{id}\"", () => s);
                settings = s;
                return true;
            }
            catch (Exception e)
            {
                // Any read, unprotect or deserialize failure ends here with settings at default.
                Log.Settings.Error($"Reading {id} failed. Default is used", e);
                settings = default;
                return false;
            }
        }

        /// <summary>
        ///     Loads settings with given <typeparamref name="T" /> type.
        ///     If loading the settings fails a new instance is created, stored and returned.
        /// </summary>
        /// <returns>The loaded settings or a new instance of requested settings type if loading failed.</returns>
        public static T Load<T>() where T : ISettings, new()
        {
            // Any TryLoad failure, including a corrupt file, falls through to Create. Create
            // overwrites the stored file with defaults.
            if (TryLoad<T>(out var s))
                return s;
            Log.Settings.Warn($"{typeof(T).Name} not stored. Creating default…", null);
            return Create<T>();
        }

        /// <summary>
        ///     Creates new settings with given <typeparamref name="T" /> type, stores it and returns it.
        /// </summary>
        /// <returns>A new instance of requested settings type.</returns>
        public static T Create<T>() where T : ISettings, new()
        {
            Log.Settings.Info($"Creating settings for {typeof(T).Name}.", null);
            var settings = new T();
            Save(settings);
            return settings;
        }

        #region Private Helper-Methods

        private static string GetSettingsPath(string id)
        {
            // ".json" is added only when absent, so "ui" and "ui.json" name the same file. A null
            // id throws here.
            if (!id.EndsWith(".json"))
            {
                id += ".json";
            }

            return Path.Combine(GetSettingsFolder(), id);
        }

        #endregion
    }
}
