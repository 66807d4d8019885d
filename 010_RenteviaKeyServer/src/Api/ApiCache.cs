/*
 * Keeps a disk-backed cache of JSON resources keyed by URI, each stored with an etag, in one Db
 * object that the static constructor loads from a file under the application data folder. Content
 * goes through StringUtils.ProtectString before storage and UnProtectString on read. Every public
 * method holds the Db's entrysLock, and each change rewrites the whole file through Db.Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rentevia.Common;
using Rentevia.Resources;
using Newtonsoft.Json;

namespace Rentevia.KeyServer.Api
{
    public static class ApiCache
    {
        /// <summary>
        /// Shared by all static members and assigned only in the static constructor.
        /// </summary>
        private static Db db;

        /// <summary>
        /// On first run, or when the file cannot be parsed, creates and saves an empty file.
        /// Otherwise loads it and restores Path, which is never written into the JSON.
        /// </summary>
        static ApiCache()
        {
            var rootFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The file name comes from ResourceStrings by numeric id and sits in the
            // Internals.AppDataFolder subfolder.
            var dbPath = Path.Combine(rootFolder, Internals.AppDataFolder, ResourceStrings.ResolveString(1457007416));
            if (!File.Exists(dbPath))
            {
                db = new Db(dbPath);
                db.Save();
            }
            else
            {
                try
                {
                    var dbJson = File.ReadAllText(dbPath);
                    db = JsonConvert.DeserializeObject<Db>(dbJson);
                }
                catch (JsonException)
                {
                    db = null;
                }
                if (db == null)
                {
                    db = new Db(dbPath);
                    db.Save();
                }
                // Save writes to Path, so it is set from the computed location after loading,
                // whatever the JSON held.
                db.Path = dbPath;
            }
        }

        /// <summary>
        /// Adds or replaces the entry for uri and saves at once; if ProtectString returns null,
        /// neither the cache nor the file changes. The cast means a non-string etag throws
        /// InvalidCastException, while null is accepted.
        /// </summary>
        public static void CacheResource(string uri, string json, object etag)
        {
            lock (db.entrysLock)
            {
                var protectedJson = StringUtils.ProtectString(json);
                if (protectedJson == null) return;

                if (db.Entrys.ContainsKey(uri))
                {
                    db.Entrys[uri] = new Db.Entry(protectedJson, (string)etag);
                }
                else
                {
                    db.Entrys.Add(uri, new Db.Entry(protectedJson, (string)etag));
                }
                // Save takes the same lock again, which does not deadlock because C# locks are
                // re-entrant for the owning thread.
                db.Save();
            }
        }

        public static void Invalidate()
        {
            lock (db.entrysLock)
            {
                db.Entrys.Clear();
                db.Save();
            }
        }

        /// <summary>
        /// Reads under entrysLock. An entry counts only when both its content and its etag
        /// are set.
        /// </summary>
        public static bool TryGetEtag(string uri, out string etag)
        {
            lock (db.entrysLock)
            {
                Db.Entry entry;
                if (db.Entrys.TryGetValue(uri, out entry))
                {
                    if (db.Entrys[uri].Content == null || db.Entrys[uri].Etag == null)
                    {
                        etag = null;
                        return false;
                    }
                    etag = db.Entrys[uri].Etag;
                    return true;
                }
                etag = null;
                return false;
            }
        }

        /// <summary>
        /// Uses the same hit rule as TryGetEtag; on a hit the stored content is passed through
        /// UnProtectString, and on a miss json is null.
        /// </summary>
        public static bool TryGetResource(string uri, out string json)
        {
            lock (db.entrysLock)
            {
                Db.Entry entry;
                if (db.Entrys.TryGetValue(uri, out entry))
                {
                    if (db.Entrys[uri].Content == null || db.Entrys[uri].Etag == null)
                    {
                        json = null;
                        return false;
                    }
                    json = StringUtils.UnProtectString(db.Entrys[uri].Content);
                    return true;
                }
                json = null;
                return false;
            }
        }

        /// <summary>
        /// Root object of the cache file; Json.NET uses the parameterless constructor when loading.
        /// </summary>
        public class Db
        {
            public readonly object entrysLock = new object();

            public Db()
            {
            }

            public Db(string path)
            {
                Path = path;
            }

            public string Path { get; set; }

            /// <summary>
            /// May be null after loading until Save replaces it with an empty dictionary.
            /// </summary>
            [JsonProperty("entrys")]
            public Dictionary<string, Entry> Entrys { get; set; }

            /// <summary>
            /// Overwrites the file at Path with indented JSON of this object, first turning a null
            /// Entrys into an empty dictionary.
            /// </summary>
            public void Save()
            {
                lock (entrysLock)
                {
                    if (Entrys == null)
                    {
                        Entrys = new Dictionary<string, Entry>();
                    }

                    var json = JsonConvert.SerializeObject(this, Formatting.Indented);
                    File.WriteAllText(Path, json);
                }
            }

            /// <summary>
            /// One cached resource, with Content holding the protected text and Etag the value
            /// given to CacheResource.
            /// </summary>
            public class Entry
            {
                public Entry()
                {
                }

                public Entry(string content, string etag)
                {
                    Content = content;
                    Etag = etag;
                }

                public string Content { get; set; }
                public string Etag { get; set; }
            }
        }
    }
}
