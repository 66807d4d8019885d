/*
 * Converts a Header to and from compact UTF-8 JSON, with enum values written as camel-case strings
 * on both sides so that Read accepts what GetBytes produces.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Text;

namespace Rentevia.Encryption.Headers
{
    public class JsonHeaderParser
    {
        public static Header Read(byte[] bytes)
        {
            var utf8String = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            
            return JsonConvert.DeserializeObject<Header>(utf8String, new StringEnumConverter{CamelCaseText = true});
        }

        public static byte[] GetBytes(Header header)
        {
            var jsonString = JsonConvert.SerializeObject(header, Formatting.None, new StringEnumConverter {CamelCaseText = true});
            var bytes = Encoding.UTF8.GetBytes(jsonString);

            return bytes;
        }

        /// <summary>
        /// Returns the UTF-8 byte count rather than the character count, and gets it by serializing
        /// the whole header.
        /// </summary>
        public static uint GetLength(Header header)
        {
            return (uint)GetBytes(header).Length;
        }
    }
}
