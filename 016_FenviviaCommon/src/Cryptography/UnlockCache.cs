/*
 * Keeps string values by key in a dictionary, storing each in the form ProtectedData.Protect
 * returns and reversing it with ProtectedData.Unprotect on lookup. Put raises EntriesChanged after
 * each stored write, and Entries holds the serializable state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Fenvivia.Common.Cryptography
{
    public class UnlockCache : IUnlockCache
    {
        /// <summary>
        /// Kept out of JSON so serialization carries only Entries, not subscribers.
        /// </summary>
        [JsonIgnore]
        public Action EntriesChanged;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<string, string> entries;

        public UnlockCache()
        {
            Entries = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Entries
        {
            get => entries;
            // Replacing the dictionary does not raise EntriesChanged.
            set => entries = value; 
        }

        public bool Contains(string key)
        {
            bool result = Entries.ContainsKey(key);
            return result;
        }

        public bool TryGet(string key, out string value)
        {
            string existing = null;

            bool found = Entries.TryGetValue(key, out existing);
            if (found)
            {
                try
                {
                    // If Unprotect throws, control falls through to return false with a null
                    // value, just as for a missing key.
                    value = ProtectedData.Unprotect(existing);
                    return true;
                }
                catch (Exception)
                {
                }
            }

            value = null;
            return false;
        }

        public void Put(string key, string value)
        {
            try
            {
                // Overwrites any existing key. A Protect failure leaves the dictionary unchanged
                // and skips the notification. A handler failure is also swallowed but keeps the
                // new entry.
                Entries[key] = ProtectedData.Protect(value);

                if (EntriesChanged != null)
                    EntriesChanged();
            }
            catch (Exception)
            {
            }
        }
    }
}
