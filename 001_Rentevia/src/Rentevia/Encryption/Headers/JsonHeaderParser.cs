/*
 * Converts a Header to and from compact UTF-8 JSON, writing enums as camelCase strings. GetLength
 * serializes the whole header just to measure it, so its value follows the header's current state
 * and costs as much as GetBytes.
 */
using System.Text;
using Rentevia.Encryption.Streams;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Rentevia.Encryption.Headers
{
    public class JsonHeaderParser
    {
        public JsonHeaderParser()
        {
        }

        public static Header Read(byte[] bytes)
        {
            return JsonConvert.DeserializeObject<Header>(Encoding.UTF8.GetString(bytes, 0, bytes.Length),
                new StringEnumConverter { NamingStrategy = new CamelCaseNamingStrategy() });
        }

        public static byte[] GetBytes(Header header)
        {
            var json = JsonConvert.SerializeObject(header, Newtonsoft.Json.Formatting.None,
                new StringEnumConverter { NamingStrategy = new CamelCaseNamingStrategy() });
            return Encoding.UTF8.GetBytes(json);
        }

        public static uint GetLength(Header header)
        {
            return (uint)GetBytes(header).Length;
        }
    }
}
