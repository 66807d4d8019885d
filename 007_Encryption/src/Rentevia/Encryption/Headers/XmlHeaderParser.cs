/*
 * Converts Header objects to and from XML produced by XmlSerializer and compressed with raw
 * Deflate. GetBytes serializes into a DeflateStream over a MemoryStream and returns the compressed
 * bytes; Read inflates such bytes and deserializes them. Write and GetLength both go through
 * GetBytes, so the length reported matches what Write emits.
 */
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Rentevia.Common.Tracing;

namespace Rentevia.Encryption.Headers
{
    public static class XmlHeaderParser
    {
        public static Header Read(byte[] bytes)
        {
            using (var memoryStream = new MemoryStream(bytes))
            using (var deflateStream = new DeflateStream(memoryStream, CompressionMode.Decompress))
            {
                var serializer = new XmlSerializer(typeof(Header));
                var header = (Header)serializer.Deserialize(deflateStream);
                return header;
            }
        }

        /// <summary>
        /// Reads bytesToRead bytes from the current position and inflates them, so the count has to
        /// be the compressed length of the header.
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
            using (var memoryStream = new MemoryStream())
            using (var deflateStream = new DeflateStream(memoryStream, CompressionMode.Compress))
            {
                var namespaces = new XmlSerializerNamespaces();
                // Mapping an empty prefix to an empty namespace stops XmlSerializer from adding
                // the default xsi and xsd namespace declarations to the root element.
                namespaces.Add(string.Empty, string.Empty);

                var serializer = new XmlSerializer(typeof(Header));
                serializer.Serialize(deflateStream, header, namespaces);

                // Closing flushes the final compressed block into memoryStream, so ToArray must
                // come after it. Closing also closes memoryStream, but MemoryStream.ToArray still
                // works on a closed stream.
                deflateStream.Close();

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Serializes and compresses the whole header only to measure the result.
        /// </summary>
        public static uint GetLength(Header header)
        {
            return (uint)GetBytes(header).Length;
        }
    }
}
