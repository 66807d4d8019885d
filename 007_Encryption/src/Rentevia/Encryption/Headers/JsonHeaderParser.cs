/*
 * Converts Header objects to and from UTF-8 JSON text with Json.NET, writing enum values as
 * camel-case strings. Reading uses the same converter, so bytes from GetBytes read back through
 * Read. Unlike the XML parser, the bytes are not compressed. Write and GetLength both go through
 * GetBytes, so the reported length matches what Write emits for the same header.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Rentevia.Common.Tracing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Rentevia.Encryption.Headers
{
    public class JsonHeaderParser
    {
        public static Header Read(byte[] bytes)
        {
            var jsonData = Encoding.UTF8.GetString(bytes);
            var header = JsonConvert.DeserializeObject<Header>(jsonData, new StringEnumConverter { CamelCaseText = true });
            return header;
        }

        /// <summary>
        /// Reads bytesToRead bytes from the stream's current position, where the caller must
        /// already have placed it, and parses them as one JSON document.
        /// </summary>
        public static Header Read(Stream stream, int bytesToRead)
        {
            var bytes = new byte[bytesToRead];
            stream.Read(bytes, 0, bytes.Length);
            return Read(bytes);
        }

        public static void Write(Header header, Stream stream)
        {
            try
            {
                var bytes = GetBytes(header);
                stream.Write(bytes, 0, bytes.Length);
            }
            catch (XmlException ex)
            {
                TraceConfig.Default.TraceWarning(ex);
            }
        }

        public static byte[] GetBytes(Header header)
        {
            var jsonData = JsonConvert.SerializeObject(header, Newtonsoft.Json.Formatting.None, new StringEnumConverter { CamelCaseText = true });
            var bytes = Encoding.UTF8.GetBytes(jsonData);
            return bytes;
        }

        /// <summary>
        /// Serializes the whole header only to measure it.
        /// </summary>
        public static uint GetLength(Header header)
        {
            return (uint)GetBytes(header).Length;
        }
    }
}
