/*
 * Builds a key server JSON object as a string-keyed dictionary, filled by chained Add calls and
 * written out as JSON text by ToString.
 */
using System.Collections.Generic;

using Fenvivia.Common;
using Fenvivia.Common.Serialization;

namespace Rentevia.Core.KeyServer.Json
{
    public class KeyServerObject : Dictionary<string, object>
    {
        private KeyServerObject() { }

        public static KeyServerObject Create()
        {
            return new KeyServerObject();
        }

        public KeyServerObject Add(string key, object value)
        {
            // Null keys or values are skipped; a repeated key overwrites the earlier value.
            if(key != null && value != null)
            {
                this[key] = value;
            }
            return this;
        }

        public override string ToString()
        {
            return JsonParser.Instance.WriteAsString(this, JsonParser.Options.None);
        }
    }
}
