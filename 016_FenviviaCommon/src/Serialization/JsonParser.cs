using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fenvivia.Common.Serialization
{
    /// <summary>
    /// Turns JSON text into plain dictionaries, lists and primitive values.
    /// </summary>
    public class JsonParser
    {
        public JsonParser()
        {
        }

        [NotNull]
        public static JsonParser Instance { get; } = new JsonParser();

        [NotNull]
        public virtual Dictionary<string, object> ReadDictionary([NotNull] string json)
        {
            // Throws InvalidCastException when the top-level token is not an object.
            var result = (Dictionary<string, object>)ReadJObject(JToken.Parse(json));

            return result;
        }

        [NotNull]
        public List<T> ReadList<T>([NotNull] string json)
        {
            // The top-level token must be an array, and each element must already be a T. Integers
            // within the int range arrive as int, so ReadList<long> throws on them.
            var result = ((List<object>)ReadJObject(JToken.Parse(json))).Cast<T>().ToList();

            return result;
        }

        private static object ReadJObject([NotNull] JToken jToken)
        {
            switch (jToken.Type)
            {
                case JTokenType.Object:
                    return jToken.Children<JProperty>().SafeToDictionary(x => x.Name, x => ReadJObject(x.Value));
                case JTokenType.Array:
                    return jToken.Select(ReadJObject).ToList();
                default:
                    var value = ((JValue)jToken).Value;
                    if (value != null && value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                    {
                        // Integers within the int range are narrowed to int; values outside
                        // that range stay long. Floats stay double, and a JSON null returns null.
                        return (int)(long)value;
                    }
                    return value;
            }
        }

        [CanBeNull]
        public string WriteAsString([CanBeNull] object obj, Options options = Options.None)
        {
            var pretty = (options & Options.Pretty) == Options.Pretty;

            // Uses JsonConvert's default settings, not the settings in this file.
            var result = JsonConvert.SerializeObject(obj, pretty ? Formatting.Indented : Formatting.None);

            return result;
        }

        [System.Flags]
        public enum Options : uint
        {
            None = 0,
            Pretty = 1,
        }
    }
}
