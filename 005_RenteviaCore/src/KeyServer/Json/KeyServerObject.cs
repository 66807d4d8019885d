using Fenvivia.Common.Serialization;
using System.Collections.Generic;

namespace Rentevia.Core.KeyServer.Json
{
    /// <summary>
    /// <see cref="KeyServerObject"/> represents an object contained in a keyserver response
    /// </summary>
    public class KeyServerObject : Dictionary<string, object>
    {
        /// <summary>
        /// Initializes a new <see cref="KeyServerObject"/>.
        /// </summary>
        private KeyServerObject()
        {
        }

        /// <summary>
        /// Creates a new <see cref="KeyServerObject" />
        /// </summary>
        public static KeyServerObject Create()
        {
            var keyServerObject = new KeyServerObject();
            return keyServerObject;
        }

        /// <summary>
        /// Add a new entry to this object if the given key and value are not null
        /// </summary>
        /// <param name="key">key of the new entry</param>
        /// <param name="value">value of the new entry</param>
        public new KeyServerObject Add(string key, object value)
        {
            // Null keys or values are skipped silently instead of throwing, so optional fields can
            // be chained without checks. An existing key is overwritten, unlike Dictionary.Add,
            // which throws on a duplicate.
            if (key != null && value != null)
            {
                this[key] = value;
            }

            // Returning this lets calls chain, for example Create().Add(a, x).Add(b, y).
            return this;
        }

        #region Object

        /// <seealso cref="Dictionary{TKey, TValue}.ToString"/>
        public override string ToString()
        {
            var jsonString = JsonParser.Instance.WriteAsString(this, JsonParser.Options.None);

            return jsonString;
        }

        #endregion
    }
}
